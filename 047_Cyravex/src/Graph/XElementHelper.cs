using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Graph
{
    /// <summary>
    /// Reads and writes the properties of graph XML elements, written as
    /// &lt;properties&gt;&lt;property&gt;&lt;key&gt;K&lt;/key&gt;&lt;value&gt;V&lt;/value&gt;&lt;/property&gt;&lt;/properties&gt;.
    /// </summary>
    public static class XElementHelper
    {
        public const string Properties = "properties";
        public const string Property = "property";
        public const string Key = "key";
        public const string Value = "value";

        /// <summary>
        /// A property element holding the key and, unless it is null, the value.
        /// </summary>
        public static XElement CreateProperty(string key, object value)
        {
            return new XElement(Property, new XElement(Key, key), value == null ? null : new XElement(Value, value));
        }

        /// <summary>
        /// An element with the given name whose properties element holds the given properties.
        /// </summary>
        public static XElement CreateXElement(string name, IEnumerable<KeyValuePair<string, object>> properties)
        {
            return new XElement(name, new XElement(Properties, (properties ?? Enumerable.Empty<KeyValuePair<string, object>>()).Select(p => CreateProperty(p.Key, p.Value))));
        }

        /// <summary>
        /// The property elements of the element; none when it has no properties element.
        /// </summary>
        public static IEnumerable<XElement> GetProperties(this XElement element)
        {
            return element.Elements(Properties).Elements(Property);
        }

        /// <summary>
        /// The value element of the element's first property with that key, or null; setting its
        /// value changes the property.
        /// </summary>
        public static XElement GetProperty(XElement element, string key)
        {
            return element.GetProperties().Where(p => p.GetPropertyKey() == key).Select(p => p.Element(Value)).FirstOrDefault();
        }

        public static string GetPropertyKey(this XElement property)
        {
            return property.Element(Key)?.Value;
        }

        /// <summary>
        /// Key and value text of a property element; the value is null when the element has none.
        /// </summary>
        public static KeyValuePair<string, object> GetPropertyKeyValue(XElement property)
        {
            return new KeyValuePair<string, object>(property.GetPropertyKey(), property.Element(Value)?.Value);
        }

        /// <summary>
        /// The value text of the element's property with that key, or null.
        /// </summary>
        public static string GetPropertyValue(this XElement element, string key)
        {
            return GetProperty(element, key)?.Value;
        }

        /// <summary>
        /// The value text of the property with that key in the element's properties child, or null.
        /// </summary>
        public static string GetChildPropertyValue(XElement element, string key)
        {
            return element.GetPropertyValue(key);
        }
    }
}
