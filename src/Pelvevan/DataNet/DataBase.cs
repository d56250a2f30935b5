/*
 * Turns a message object into bytes and back by reflection. ToData writes the two ids from the
 * class's MessageIDAttribute, then every public instance field; FromData skips those two bytes and
 * fills the same fields. Both rely on GetFields returning the same order for a type. A field that
 * is not int is treated as a string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Pelvevan.DataNet
{
    /// <summary>
    /// The (main, sub) ids of a stats message.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageIDAttribute : Attribute
    {
        public byte MainID;
        public byte SubID;

        public MessageIDAttribute(byte mainId, byte subId)
        {
            MainID = mainId;
            SubID = subId;
        }
    }

    /// <summary>
    /// A stats message as bytes: main id, sub id, then each public field in declaration order,
    /// an INT as 4 bytes little-endian and a STRING as 32 bytes of UTF-8, zero padded.
    /// </summary>
    public class DataBase : IMessage
    {
        public const int StringSize = 32;

        public MessageIDAttribute ID
        {
            // Looked up on every call. A class without MessageIDAttribute gets null, and ToData
            // dereferences it.
            get { return (MessageIDAttribute)GetType().GetCustomAttribute(typeof(MessageIDAttribute)); }
        }

        private FieldInfo[] Fields
        {
            get { return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance); }
        }

        public void ToData(out byte[] d)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(ID.MainID);
                w.Write(ID.SubID);
                foreach (FieldInfo f in Fields)
                {
                    if (f.FieldType == typeof(int))
                    {
                        w.Write((int)f.GetValue(this));
                    }
                    else
                    {
                        byte[] s = new byte[StringSize];
                        // A null string is written as empty. Text of 40 bytes keeps its first 32;
                        // text of 3 bytes is followed by 29 zero bytes.
                        byte[] text = Encoding.UTF8.GetBytes((string)f.GetValue(this) ?? "");
                        Array.Copy(text, s, Math.Min(text.Length, StringSize));
                        w.Write(s);
                    }
                }
                w.Flush();
                d = ms.ToArray();
            }
        }

        public void FromData(byte[] d)
        {
            using (BinaryReader r = new BinaryReader(new MemoryStream(d)))
            {
                // The id bytes are skipped, not compared with this class's ids.
                r.ReadBytes(2);
                foreach (FieldInfo f in Fields)
                {
                    if (f.FieldType == typeof(int))
                    {
                        f.SetValue(this, r.ReadInt32());
                    }
                    else
                    {
                        // Trailing zero padding is removed, so the 3-byte text comes back as 3
                        // characters.
                        f.SetValue(this, Encoding.UTF8.GetString(r.ReadBytes(StringSize)).TrimEnd('\0'));
                    }
                }
            }
        }
    }
}
