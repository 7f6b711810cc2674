/*
 * Converts XML text into JSON by reading nodes with one XmlReader and writing them through
 * Utf8JsonWriter. ToJson opens the top-level JSON object and lets the recursive Write consume the
 * nodes. Each Write call gathers the children of one element into an ordered map from key to
 * serialized JSON fragments, recursing for child elements, then writes the map out. The keys
 * follow the conventions JsonXmlConverter reads back: '@' for attributes, '?' for the declaration
 * and processing instructions, and '#text', '#comment', '#cdata' and '#whitespace' with numbered
 * suffixes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml;
namespace Bravaza.CSharpV8.Xml.Core
{
    public static class XmlJsonConverter
    {
        public static string ToJson(string xml, bool writeIndented = false)
        {
			if (string.IsNullOrWhiteSpace(xml))
			{
				return "";
			}
            using MemoryStream ms = new();
            using Utf8JsonWriter writer = new(ms, options: new() { Indented = writeIndented });
            using XmlReader reader = XmlReader.Create(new StringReader(xml), settings: new() { ConformanceLevel = ConformanceLevel.Fragment });
            writer.WriteStartObject();
            // Write stops only at an end tag or at the end of input; the top level has no
            // unmatched end tag, so the first call reads to EOF and the loop ends.
            while (!reader.EOF)
            {
                Write(reader, writer, false);
            }
            writer.WriteEndObject();
            writer.Flush();
            // GetBuffer returns the whole underlying array, which can be longer than the data, so
            // only Length bytes are decoded.
            return Encoding.UTF8.GetString(ms.GetBuffer(),0, (int) ms.Length);
        }
        /// <summary>
        /// createObject says whether this call must open its own JSON object. It is false at the
        /// top level, where ToJson has already opened one, and for elements with attributes, whose
        /// object is already open and holds the '@' properties.
        /// </summary>
        private static void Write(XmlReader reader, Utf8JsonWriter writer, bool createObject)
        {
            // Keys keep first-seen order, so repeated names are grouped together: <a/><b/><a/>
            // gives "a" as a two-item array, placed before "b".
            var dict = new OrderedDictionary<string, List<string>>();
            // The counters are local to one element, so suffixes restart at each level: the second
            // text node inside an element is keyed "#text-1".
            int textCount = 0;
            int cdataCount = 0;
            int commentCount = 0;
            int whitespaceCount = 0;
            // Each iteration serializes one node into its own stream, stores the resulting JSON
            // text in the map, and writes it out raw after the loop.
            while (reader.Read())
            {
                using MemoryStream ms = new();
                using Utf8JsonWriter jsonWriter = new(ms);
                bool breakLoop = false;
                List<string> list;
                string key;
                switch (reader.NodeType)
                {
                    // The declaration's pseudo-attributes are read as attributes, so <?xml
                    // version="1.0"?> gives "?xml": {"@version":"1.0"}.
                    case XmlNodeType.XmlDeclaration:
                        key = "?xml";
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStartObject();
                        while (reader.MoveToNextAttribute())
                        {
                            jsonWriter.WriteString("@" + reader.Name, reader.Value);
                        }
                        jsonWriter.WriteEndObject();
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        break;
                    case XmlNodeType.Element:
                        bool hasAttributes = reader.HasAttributes;
                        key = reader.Name;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        if (hasAttributes)
                        {
                            jsonWriter.WriteStartObject();
                            while (reader.MoveToNextAttribute())
                            {
                                jsonWriter.WriteString("@" + reader.Name, reader.Value);
                            }
                            // This returns the reader from the last attribute to the element, so
                            // IsEmptyElement below reports on the element itself.
                            reader.MoveToElement();
                        }
                        if (!reader.IsEmptyElement)
                        {
                            // The recursive call reads up to and including this element's end tag;
                            // when attributes are present, the children go into the object opened
                            // above.
                            Write(reader, jsonWriter, !hasAttributes);
                        }
                        else if (!hasAttributes)
                        {
                            // A self-closing element without attributes becomes null, e.g. <a/>
                            // gives "a": null; with attributes it becomes an object holding only
                            // its '@' properties.
                            jsonWriter.WriteNullValue();
                        }
                        if (hasAttributes)
                        {
                            jsonWriter.WriteEndObject();
                        }
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        break;
                    case XmlNodeType.ProcessingInstruction:
                        key = "?" + reader.Name;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStartObject();
                        while (reader.MoveToNextAttribute())
                        {
                            jsonWriter.WriteString("@" + reader.Name, reader.Value);
                        }
                        if (reader.Value.Length > 0)
                        {
                            jsonWriter.WriteString("#text", reader.Value);
                        }
                        jsonWriter.WriteEndObject();
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        break;
                    case XmlNodeType.Comment:
                        // Comments, CDATA, text and significant whitespace each get a new numbered
                        // key, so several such nodes in one element never share a list or become
                        // an array.
                        key = commentCount == 0 ? "#comment" : "#comment-" + commentCount;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStringValue(reader.Value);
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        commentCount++;
                        break;
                    case XmlNodeType.CDATA:
                        key = cdataCount == 0 ? "#cdata" : "#cdata-" + cdataCount;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStringValue(reader.Value);
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        cdataCount++;
                        break;
                    case XmlNodeType.Text:
                        key = textCount == 0 ? "#text" : "#text-" + textCount;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStringValue(reader.Value);
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        textCount++;
                        break;
                    case XmlNodeType.SignificantWhitespace:
                        key = whitespaceCount == 0 ? "#whitespace" : "#whitespace-" + whitespaceCount;
                        if (!dict.TryGetValue(key, out list!))
                        {
                            list = [];
                            dict[key] = list;
                        }
                        jsonWriter.WriteStringValue(reader.Value);
                        jsonWriter.Flush();
                        list.Add(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length));
                        whitespaceCount++;
                        break;
                    case XmlNodeType.EndElement:
                        // Only the end tag of the element this call is reading reaches here;
                        // nested end tags are consumed by the deeper calls.
                        breakLoop = true;
                        break;
                    case XmlNodeType.Attribute:
                    case XmlNodeType.EntityReference:
                    case XmlNodeType.Entity:
                    case XmlNodeType.EndEntity:
                    // Other node kinds produce nothing, including ordinary whitespace between
                    // tags.
                    default:
                        break;
                }
                if (breakLoop)
                {
                    break;
                }
            }
            // A single text child collapses to the bare string when this call would open its own
            // object, so <a>hi</a> gives "a": "hi"; otherwise it becomes a "#text" property of the
            // object that is already open.
            if (dict.Count == 1)
            {
                var kvp = dict.First();
                if (kvp.Key.StartsWith("#text", StringComparison.Ordinal))
                {
                    if (!createObject)
                    {
                        writer.WritePropertyName(kvp.Key);
                    }
                    writer.WriteRawValue(kvp.Value[0]);
                    return;
                }
            }
            // An element with no children and createObject set, such as <a></a>, becomes {}.
            if (createObject)
            {
                writer.WriteStartObject();
            }
            foreach (var kvp in dict)
            {
                writer.WritePropertyName(kvp.Key);
                // One fragment is written as a plain value and several as an array, so
                // <r><i>1</i><i>2</i></r> gives {"r":{"i":["1","2"]}}.
                if (kvp.Value.Count == 1)
                {
                    writer.WriteRawValue(kvp.Value[0]);
                }
                else
                {
                    writer.WriteStartArray();
                    foreach (var item in kvp.Value)
                    {
                        writer.WriteRawValue(item);
                    }
                    writer.WriteEndArray();
                }
            }
            if (createObject)
            {
                writer.WriteEndObject();
            }
        }
    }
}
