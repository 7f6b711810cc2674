/*
 * Converts a JSON object into XML text by walking the parsed JSON tree and driving one XmlWriter.
 * ToXml checks and parses the input, then hands the root element to the recursive Write. Write
 * turns plain keys into elements and uses key prefixes to choose other node kinds: '@' for
 * attributes, '?' for processing instructions, and '#comment', '#whitespace', '#cdata' and '#text'
 * for those nodes. GetProcessingInstructionText renders an instruction's '@' properties into
 * attribute text through a separate writer.
 */
using System;
using System.Linq;
using System.Text;
namespace Bravaza.CSharpV8.Xml.Core
{
    using System.Text.Json;
    using System.Xml;
    public static class JsonXmlConverter
    {
        /// <summary>
        /// Blank input, and JSON whose root is not an object, both give an empty string; malformed
        /// JSON makes JsonDocument.Parse throw.
        /// </summary>
        public static string ToXml(string json, bool writeIndented = false)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return "";
            }
            using var document = JsonDocument.Parse(json);
            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                return "";
            }
            var sb = new StringBuilder();
            // Fragment conformance lets the root object produce several top-level nodes, and
            // OmitXmlDeclaration is turned off only when the root has a "?xml" key.
            var settings = new XmlWriterSettings()
            {
                Indent = writeIndented,
                OmitXmlDeclaration = !document.RootElement.EnumerateObject().Any(x => x.Name == "?xml"),
                ConformanceLevel = ConformanceLevel.Fragment
            };
            using XmlWriter writer = XmlWriter.Create(sb, settings);
            Write(writer, null, document.RootElement);
            writer.Flush();
            return sb.ToString();
        }
        /// <summary>
        /// A null elementName marks the root: an object's properties are written at top level with
        /// no wrapping element, while arrays, scalars and nulls at the root write nothing.
        /// </summary>
        private static void Write(XmlWriter writer, string? elementName, JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    if (elementName != null)
                    {
                        writer.WriteStartElement(elementName);
                    }
                    // XmlWriter accepts attributes only directly after a start tag, so '@'
                    // properties must come before the element's other properties.
                    foreach (var property in element.EnumerateObject())
                    {
                        // The rest of the key names the instruction, e.g. "?xml-stylesheet" with
                        // {"@href":"a.xsl"} gives target xml-stylesheet and text href="a.xsl".
                        if (property.Name.StartsWith('?'))
                        {
                            string name = property.Name[1..];
                            writer.WriteProcessingInstruction(name, GetProcessingInstructionText(property.Value));
                        }
                        else if (property.Name.StartsWith('@') && elementName != null)
                        {
                            // The attribute branch applies only inside a named element; at the
                            // root an '@' key falls through to the checks below.
                            string name = property.Name[1..];
                            writer.WriteAttributeString(name, property.Value.GetString());
                        }
                        else if (property.Name.StartsWith("#comment", StringComparison.Ordinal))
                        {
                            // Prefix matching lets numbered keys such as "#comment-1" or
                            // "#text-2", which XmlJsonConverter emits for repeated nodes, map back
                            // to the same node kind.
                            writer.WriteComment(property.Value.GetString());
                        }
                        else if (property.Name.StartsWith("#whitespace", StringComparison.Ordinal))
                        {
                            writer.WriteWhitespace(property.Value.GetString());
                        }
                        else if (property.Name.StartsWith("#cdata", StringComparison.Ordinal))
                        {
                            writer.WriteCData(property.Value.GetString());
                        }
                        else if (property.Name.StartsWith("#text", StringComparison.Ordinal))
                        {
                            writer.WriteString(property.Value.GetString());
                        }
                        else
                        {
                            Write(writer, property.Name, property.Value);
                        }
                    }
                    if (elementName != null)
                    {
                        writer.WriteEndElement();
                    }
                    break;
                case JsonValueKind.Array:
                    if (elementName != null)
                    {
                        // An array repeats the enclosing name for each item, so {"i":[1,2]}
                        // becomes <i>1</i><i>2</i>.
                        foreach (var item in element.EnumerateArray())
                        {
                            Write(writer, elementName, item);
                        }
                    }
                    break;
                case JsonValueKind.String:
                case JsonValueKind.Number:
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (elementName != null)
                    {
                        writer.WriteStartElement(elementName);
                        writer.WriteString(element.ToString());
                        writer.WriteEndElement();
                    }
                    break;
                case JsonValueKind.Null:
                    if (elementName != null)
                    {
                        // A JSON null becomes an element with no content.
                        writer.WriteStartElement(elementName);
                        writer.WriteEndElement();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Only '@' properties are used; a value that is not an object gives an empty string.
        /// </summary>
        private static string GetProcessingInstructionText(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                return "";
            }
            var sb = new StringBuilder();
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Fragment,
            };
            string text;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartElement("xml");
                foreach (var property in element.EnumerateObject())
                {
                    if (property.Name.StartsWith('@'))
                    {
                        string name = property.Name[1..];
                        writer.WriteAttributeString(name, property.Value.GetString());
                    }
                }
                writer.WriteEndElement();
                writer.Flush();
                text = sb.ToString();
            }
            // The writer produces '<xml ', the attributes, then ' />', so dropping 5 characters at
            // the front and 3 at the back leaves only the attributes: <xml version="1.0" /> gives
            // version="1.0". The 7-character <xml /> has no attributes and gives an empty string.
            return text.Length <= 7 ? "" : text[5..^3];
        }
    }
}
