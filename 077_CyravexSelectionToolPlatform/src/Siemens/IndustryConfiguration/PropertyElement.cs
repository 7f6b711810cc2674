// Missing from the first commit: a key and value property of a component in an industry configuration document.
using System.Diagnostics;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

[DebuggerDisplay("{Key}={Value}")]
public class PropertyElement : BaseIndustryConfigurationElement
{
    public PropertyElement(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public string Key { get; }

    public string Value { get; }

    /// <summary>
    /// The key attribute is always written; the value attribute is added only for a non-null Value,
    /// so a null value yields an element with no value attribute instead of an empty one.
    /// </summary>
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        var element = CreateXElement(Xml.Elements.Property, includeNamespaceAttribute, new XAttribute(Xml.Attributes.Key, Key));
        if (Value != null)
        {
            element.Add(new XAttribute(Xml.Attributes.Value, Value));
        }

        return element;
    }

    /// <summary>
    /// These nested structs only group the element and attribute names as constants for ToXElement.
    /// </summary>
    public struct Xml
    {
        public struct Attributes
        {
            public const string Key = "key";
            public const string Value = "value";
        }

        public struct Elements
        {
            public const string Property = "property";
        }
    }
}
