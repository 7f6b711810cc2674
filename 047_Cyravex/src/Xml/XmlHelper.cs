/*
 * Helpers over three XML APIs: LINQ to XML attribute lookups, XPath queries against an
 * XPathDocument, and removal of empty elements from an XmlDocument or from a reader-to-writer
 * stream. The XPath methods compile the expression on a fresh navigator for each call. The
 * streaming RemoveEmptyElements copies one level per call and recurses for children. It buffers
 * each element's name and attributes until it knows the element has content, and the Attribute
 * class holds those buffered attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Cyravex.Xml
{
    public static class XmlHelper
    {
        #region Public Methods

        /// <summary>
        /// Matches the full attribute name, so a plain name finds only an attribute in no
        /// namespace. Returns null when the attribute is absent.
        /// </summary>
        public static XAttribute GetAttributeFromElement(XElement element, string attributeName)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException(nameof(attributeName));
            }

            return element.Attribute(attributeName);
        }

        public static XAttribute GetAttributeFromElement(XElement element, string attributeName, string attributeValue)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException(nameof(attributeName));
            }

            if (string.IsNullOrEmpty(attributeValue))
            {
                throw new ArgumentNullException(nameof(attributeValue));
            }

            // Unlike the name-only overload, this compares the local name and ignores the
            // namespace. It returns the first attribute in document order whose value also matches
            // exactly.
            return GetAttributeFromElement(element, a => attributeName == a.Name.LocalName && a.Value == attributeValue);
        }

        public static XAttribute GetAttributeFromElement(XElement element, Func<XAttribute, bool> predicate)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            // Returns null when no attribute satisfies predicate.
            return element.Attributes().Where(predicate).FirstOrDefault();
        }

        public static string GetAttributeValue(XElement element, string attributeName)
        {
            return element.Attribute(attributeName)?.Value;
        }

        /// <summary>
        /// As an iterator method, its argument checks and the XPath compile run only when
        /// enumeration begins, not at the call. Each yielded string is the node's string value,
        /// which for an element is its joined text.
        /// </summary>
        public static IEnumerable<string> GetElementValues(XPathDocument doc, string element)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (string.IsNullOrEmpty(element))
            {
                throw new ArgumentNullException(nameof(element));
            }

            var navigator = doc.CreateNavigator();
            var xPathExpr = navigator.Compile(element);
            var iterator = navigator.Select(xPathExpr);

            while (iterator.MoveNext())
            {
                yield return iterator.Current.Value;
            }
        }

        /// <summary>
        /// No match gives an empty string rather than null, so a missing node and an empty one look
        /// the same. Arguments are checked at once through GetSingleXmlNode.
        /// </summary>
        public static string GetSingleElementValue(XPathDocument doc, string element)
        {
            var node = GetSingleXmlNode(doc, element);

            return node == null ? string.Empty : node.Value;
        }

        public static XPathNavigator GetSingleXmlNode(XPathDocument doc, string element)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (string.IsNullOrEmpty(element))
            {
                throw new ArgumentNullException(nameof(element));
            }

            var navigator = doc.CreateNavigator();
            var xPathExpr = navigator.Compile(element);

            // Returns the first matching node in document order, or null.
            return navigator.SelectSingleNode(xPathExpr);
        }

        /// <summary>
        /// This is also an iterator, so null or empty arguments throw only on the first MoveNext of
        /// the result.
        /// </summary>
        public static IEnumerable<XPathNavigator> GetXmlNodes(XPathDocument doc, string element)
        {
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            if (string.IsNullOrEmpty(element))
            {
                throw new ArgumentNullException(nameof(element));
            }

            var navigator = doc.CreateNavigator();
            var xPathExpr = navigator.Compile(element);
            var iterator = navigator.Select(xPathExpr);

            while (iterator.MoveNext())
            {
                yield return iterator.Current;
            }
        }

        /// <summary>
        /// A null masterNode does nothing, but an empty xPath throws. The XPath is evaluated
        /// against masterNode, so relative paths start there.
        /// </summary>
        public static void RemoveAll(XmlNode masterNode, string xPath)
        {
            if (masterNode == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(xPath))
            {
                throw new ArgumentNullException(nameof(xPath));
            }

            var nodes = masterNode.SelectNodes(xPath);

            if (nodes == null || nodes.Count <= 0)
            {
                return;
            }

            foreach (XmlNode node in nodes)
            {
                // A node whose ParentNode is null, such as the document node, is left in place.
                node.ParentNode?.RemoveChild(node);
            }
        }

        /// <summary>
        /// LoadXml throws on malformed input. The returned string is the document's OuterXml, not
        /// the original text.
        /// </summary>
        public static string RemoveEmptyElements(string xmlString)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xmlString);
            RemoveEmptyElements(doc);

            return doc.OuterXml;
        }

        public static XmlDocument RemoveEmptyElements(XmlDocument xmlDoc)
        {
            // The XPath selects elements with no child nodes of any kind, and attributes do not
            // count, so <a x="1"/> is removed. Selection happens once: <a><b/></a> loses b but
            // keeps a, which becomes empty only afterwards.
            RemoveAll(xmlDoc, "//*[not(node())]");

            return xmlDoc;
        }

        public static void RemoveEmptyElements(XmlReader reader, XmlWriter writer)
        {
            // The entry depth bounds this call: it returns once the reader climbs above that
            // depth.
            var depth = reader.Depth;

            while (!reader.EOF)
            {
                switch (reader.NodeType)
                {
                    // Text is written and read past here, and continue sends the next node back
                    // through the switch without the checks below.
                    case XmlNodeType.Text:
                        writer.WriteString(reader.Value);
                        reader.Read();
                        continue;
                    case XmlNodeType.Whitespace:
                    case XmlNodeType.SignificantWhitespace:
                        writer.WriteWhitespace(reader.Value);
                        break;
                    case XmlNodeType.EntityReference:
                        writer.WriteEntityRef(reader.Name);
                        break;
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.XmlDeclaration:
                        writer.WriteProcessingInstruction(reader.Name, reader.Value);
                        break;
                    case XmlNodeType.DocumentType:
                        writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"),
                            reader.Value);
                        break;
                    case XmlNodeType.Comment:
                        writer.WriteComment(reader.Value);
                        break;
                    case XmlNodeType.EndElement:
                        // An end tag above the entry depth belongs to the caller's element, so it
                        // is left unread for the caller to close.
                        if (depth > reader.Depth)
                        {
                            return;
                        }
                        break;
                }

                if (reader.EOF)
                {
                    return;
                }

                // IsStartElement first moves to the next content node. That move is what steps
                // past the whitespace, comments and other nodes already copied by the switch.
                if (reader.IsStartElement() && reader.IsEmptyElement)
                {
                    // A self-closing element is empty, so it is read past and not written.
                    reader.Read();
                    continue;
                }

                if (reader.IsStartElement())
                {
                    // Store element details
                    var nameLD = reader.Name;
                    var name = reader.LocalName;
                    var prefix = reader.Prefix;
                    var ns = reader.NamespaceURI;
                    // Name details and attributes are captured before Read moves off the start
                    // tag, because the element is written only once it proves non-empty.
                    ArrayList atts = null;

                    if (reader.HasAttributes)
                    {
                        atts = new ArrayList();

                        while (reader.MoveToNextAttribute())
                        {
                            // Arguments follow the constructor order: local name, namespace,
                            // value, prefix.
                            atts.Add(new Attribute(reader.LocalName, reader.NamespaceURI, reader.Value,
                                reader.Prefix));
                        }
                    }

                    // Need to check for an empty CDATA element
                    var isCdata = false;

                    // Read to next element
                    reader.Read();
                    if (reader.NodeType == XmlNodeType.CDATA)
                    {
                        isCdata = true;
                    }

                    // Skip empty CDATA element
                    if (reader.NodeType == XmlNodeType.CDATA && reader.Value.Length == 0)
                    {
                        reader.Read();
                    }

                    // The end tag's qualified name must equal the start tag's. An element whose
                    // only child was an empty CDATA section, such as <a><![CDATA[]]></a>, is also
                    // dropped, attributes included.
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals(nameLD))
                    {
                        // Empty element: Just read past it
                        reader.Read();

                        // We have jumped back up a level so need to return
                        if (reader.Depth < depth)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Recreate element
                        writer.WriteStartElement(prefix, name, ns);

                        if (atts != null)
                        {
                            foreach (Attribute a in atts)
                            {
                                writer.WriteAttributeString(a.Prefix, a.LocalName, a.Namespace, a.Value);
                            }
                        }

                        if (reader.IsStartElement())
                        {
                            // Nested element
                            if (reader.Depth > depth)
                            {
                                // The recursive call copies the children and returns with the
                                // reader on this element's end tag, which WriteFullEndElement
                                // below closes.
                                RemoveEmptyElements(reader, writer);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Text or a non-empty CDATA section as the first child is written back
                            // in its original form.
                            if (isCdata)
                            {
                                writer.WriteCData(reader.Value);
                            }
                            else
                            {
                                writer.WriteString(reader.Value);
                            }
                            reader.Read();

                            // Mixed content: the rest of the children are copied one level deeper.
                            if (reader.NodeType != XmlNodeType.EndElement)
                            {
                                RemoveEmptyElements(reader, writer);
                            }
                        }

                        // An explicit end tag is always written, even for a single child, and Read
                        // then steps past the source end tag.
                        writer.WriteFullEndElement();
                        reader.Read();
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds one buffered attribute of a start element until the streaming RemoveEmptyElements
    /// decides to write it.
    /// </summary>
    internal class Attribute
    {
        public string LocalName = string.Empty;

        public string Namespace = string.Empty;

        public string Prefix = string.Empty;

        public string Value = string.Empty;

        /// <summary>
        /// Parameter order differs from field order: the value comes before the prefix.
        /// </summary>
        public Attribute(string l, string n, string v, string p)
        {
            LocalName = l;
            Namespace = n;
            Value = v;
            Prefix = p;
        }
    }
}
