/*
 * Helper types for the JSON mapper: member metadata, a wrapper factory, importer and exporter
 * delegates, and a Condition enum of positions such as inside an array or object. Importers and
 * exporters each come in a public generic form and an internal object-typed form.
 */
namespace LitJson
{
    using System;
    using System.Reflection;

    /// <summary>
    /// IsField tells whether Info describes a field or a property, and Type holds that member's
    /// type.
    /// </summary>
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }


    public delegate IJsonWrapper WrapperFactory ();

    internal delegate Object ImporterFunc (Object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);

    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
    internal delegate void ExporterFunc (Object obj, JsonWriter writer);

    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
