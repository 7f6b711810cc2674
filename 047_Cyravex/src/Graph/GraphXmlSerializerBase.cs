/*
 * Holds the XML names shared by graph serialisation and turns simple property entries into XML
 * attributes.
 */
namespace Cyravex.Graph
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using Collections;

    public abstract class GraphXmlSerializerBase
    {
        public struct Xml
        {
            public struct Attributes
            {
                public struct Note
                {
                    public const string Type = "Type";
                }
            }

            public struct Elements
            {
                public const string Edges = "edges";
                public const string Graph = "graph";
                public const string Nodes = "nodes";
                public const string Properties = "properties";

                public struct Edge
                {
                    public const string ElementName = "edge";
                    public const string ShortElementName = "e";
                    public const string Source = "source";
                    public const string Target = "target";
                }

                public struct Node
                {
                    public const string ElementName = "node";
                    public const string ShortElementName = "n";
                }

                public struct Property
                {
                    public const string ElementName = "property";
                    public const string Key = "key";
                    public const string Value = "value";
                    public const string Name = "Name";
                }
            }
        }

        /// <summary>
        /// Moves each property element that has a key and a plain value, with no attributes on its
        /// value element, out of the properties element and yields it as an attribute. Nothing is
        /// removed until the result is enumerated. The children are copied to a list first, so
        /// removing them does not disturb the loop.
        /// </summary>
        public static IEnumerable<XAttribute> ExtractAttributes(XElement properties)
        {
            IList<XElement> propertiesCopy = properties.Elements(Xml.Elements.Property.ElementName).ToList();

            foreach (XElement node in propertiesCopy)
            {
                XElement keyNode = node.Element(Xml.Elements.Property.Key);
                XElement valueNode = node.Element(Xml.Elements.Property.Value);

                // Value elements that carry attributes stay as child elements, so their extra
                // information is kept.
                if (null != keyNode && null != valueNode && !valueNode.HasAttributes)
                {
                    node.Remove();

                    // Keys need not be valid XML names because EncodeName escapes them; for
                    // example, "my key" becomes "my_x0020_key".
                    string key = XmlConvert.EncodeName(keyNode.Value);

                    yield return new XAttribute(key, valueNode.Value);
                }
            }
        }
    }
}
