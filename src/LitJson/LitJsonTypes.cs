/*
 * Support types for LitJson: an internal Condition enum, delegates for custom export, import and
 * wrapper creation, and a struct holding reflected member data.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    public delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate object ImporterFunc(object input);

    internal struct PropertyMetadata
    {
        public System.Reflection.MemberInfo Info;
        public bool IsField;
        public System.Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
