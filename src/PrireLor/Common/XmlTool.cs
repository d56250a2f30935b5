/*
 * Converts objects to and from XML text with XmlSerializer. SaveToXml serializes an object by its
 * runtime type and can override the root element name; because it writes through a StringWriter,
 * the XML declaration names utf-16. LoadFromXml parses text into a given type with DTD processing
 * forbidden and no resolver, so no external entities are fetched.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace PrireLor.Common
{
    public static class XmlTool
    {
        /// <summary>
        /// 对象保存成XML，如果有循环依赖会出现栈溢出
        /// sourceObj:原始对象引用，只要是实现了[Serializable]，并处理了循环引用就可以了
        /// xmlRootName:xml的根名称，如果为null，则默认为sourceObj.GetType().FullName
        /// </summary>
        public static string SaveToXml(object sourceObj, string xmlRootName = null)
        {
            // A null object gives null instead of an empty document.
            if (sourceObj == null)
            {
                return null;
            }

            //获取对象的类型
            Type type = sourceObj.GetType();
            //创建XML序列化实例
            var xmlSerializer = string.IsNullOrEmpty(xmlRootName)
                ? new XmlSerializer(type)
                : new XmlSerializer(type, new XmlRootAttribute(xmlRootName)); //空字符串或者XML关键字，设置根名称
            //创建文本缓冲区
            var stringWriter = new StringWriter();
            //将对象的信息写到XML中
            xmlSerializer.Serialize(stringWriter, sourceObj);
            //返回XML文本==保存成字符串，直接保存为字符串等到需要的时候解析，不少项目会这样做
            return stringWriter.ToString();
        }

        /// <summary>
        /// 将XML转成对象
        /// </summary>
        public static object LoadFromXml(string xml, Type type)
        {
            // Null or empty text gives null rather than a deserialization error.
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            //创建序列化实例
            var serializer = new XmlSerializer(type);
            // A document that contains a DOCTYPE throws XmlException instead of being processed.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            // The reader is disposed after deserializing; malformed content surfaces as an
            // InvalidOperationException from Deserialize.
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                //从XML文本中获取需要的信息，返回新的对象
                //返回对象
                return serializer.Deserialize(reader);
            }
        }
    }
}
