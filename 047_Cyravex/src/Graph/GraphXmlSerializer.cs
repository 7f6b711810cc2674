/*
 * Converts graphs to and from XML with a graph root containing nodes and edges. Each node is
 * written as an "n" element and each edge as an "e" element, with simple properties as attributes.
 * Reading creates the graph, its nodes and its edges through a factory. It loads all nodes first
 * into a cache keyed by node id and then resolves each edge's Source and Target ids against that
 * cache, so nodes must be read before edges. The Stream and file overloads pass through the
 * XmlReader overload, which repeats the root check and the node-then-edge pass of the XElement
 * overload.
 */
namespace Cyravex.Graph
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Text;

    using Collections;

    public class GraphXmlSerializer : GraphXmlSerializerBase
    {
        protected static XElement[] CreateEdgeElements(IGraph graph)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            
            return graph.Edges.Select(node => CreateElement(Xml.Elements.Edge.ShortElementName, node)).ToArray();
        }
        
        static XElement CreateElement(string elementName, IGraphElement element)
        {
            // The single name "Type" goes to CreatePropertiesElement, and the element's Type is
            // written here as the first attribute when it is non-empty.
            IEnumerable<string> names = "Type".Yield();
            XElement propertiesElement = GraphElementXmlSerializer.CreatePropertiesElement(element, names);
            // ExtractAttributes and OrderBy are both lazy: property children leave
            // propertiesElement only when AddRange below enumerates them, which must happen before
            // the HasElements check. Sorting by local name keeps the attribute order stable, for
            // example "Color" before "Name".
            IEnumerable<XAttribute> attributes = ExtractAttributes(propertiesElement).OrderBy(attribute => attribute.Name.LocalName);
            List<object> cc = new List<object>();

            if (!string.IsNullOrEmpty(element.Type))
            {
                cc.Add(new XAttribute("Type", element.Type));
            }

            cc.AddRange(attributes);

            // Only properties that could not become attributes remain, and the properties element
            // is written only when any are left.
            if (propertiesElement.HasElements)
            {
                cc.Add(propertiesElement);
            }

            XElement xe = new XElement(elementName, cc.ToArray());

            return xe;
        }

        protected static XElement[] CreateNodeElements(IGraph graph)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            
            return graph.Nodes.Select(node => CreateElement(Xml.Elements.Node.ShortElementName, node)).ToArray();
        }

        public static IGraph Deserialize(XElement rootElement, AbstractGraphFactory factory)
        {
            if (null == rootElement)
            {
                throw new ArgumentNullException(nameof(rootElement));
            }

            if (null == factory)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            // The root must be named "graph"; any other root throws before the factory is used.
            if (Xml.Elements.Graph != rootElement.Name)
            {
                throw new GraphException("missing graph element in xml file");
            }

            IGraph graph = factory.CreateGraph();
            Dictionary<string, INode> nodesCache;

            // Nodes come first because the cache this fills is where edges look up their
            // endpoints.
            DeserializeNodes(rootElement, graph, factory, out nodesCache);
            DeserializeEdges(rootElement, graph, factory, nodesCache);

            return graph;
        }

        public static IGraph Deserialize(Stream stream, AbstractGraphFactory factory)
        {
            // DTDs are ignored rather than processed.
            XmlTextReader reader = new XmlTextReader(stream);
            reader.DtdProcessing = DtdProcessing.Ignore;
            IGraph retVal = Deserialize(reader, factory);

            reader.Close();

            return retVal;
        }

        public static IGraph Deserialize(string url, AbstractGraphFactory factory)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            if (null == factory)
            {
                throw new ArgumentNullException(nameof(factory));
            }
            
            // The url is resolved by XmlTextReader as a file path or URI.
            XmlTextReader reader = new XmlTextReader(url);
            reader.DtdProcessing = DtdProcessing.Ignore;
            IGraph retVal = Deserialize(reader, factory);

            reader.Close();

            return retVal;
        }

        public static IGraph Deserialize(XmlReader reader, AbstractGraphFactory factory)
        {
            if (null == reader)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (null == factory)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            // Loads the whole element into memory from the reader's current position.
            XElement rootElement = XElement.Load(reader);

            if (Xml.Elements.Graph != rootElement.Name)
            {
                throw new GraphException("missing graph element in xml file");
            }

            IGraph graph = factory.CreateGraph();
            Dictionary<string, INode> nodesCache;

            DeserializeNodes(rootElement, graph, factory, out nodesCache);
            DeserializeEdges(rootElement, graph, factory, nodesCache);

            return graph;
        }

        protected static void DeserializeEdges(XElement element, IGraph graph, AbstractGraphFactory factory,  Dictionary<string, INode> nodesCache)
        {
            if (null == element)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == factory)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            // A missing edges element is allowed and leaves the graph without edges, unlike a
            // missing nodes element, which throws.
            XElement container = element.Element(Xml.Elements.Edges);

            if (null == container)
            {
                return;
            }

            foreach (XElement xEdge in container.Elements())
            {
                KeyValueContainer<string, object> kvContainer = DeserializeElement(xEdge);
                // The factory receives all read properties, including the Source and Target ids
                // that are resolved and removed below.
                IEdge edge = factory.CreateEdge(kvContainer.Properties);

                // NotificationEnabled stays false while endpoints are set and the id properties
                // removed, and is set back to true once the edge is in the graph.
                edge.NotificationEnabled = false;
                object sourceProp = edge["Source"];

                if (null == sourceProp)
                {
                    throw new GraphXmlSerializerException("Source of edge was not defined");
                }
                    
                // Example: a Source property "n1" selects nodesCache["n1"], and an id with no
                // cached node makes the indexer throw KeyNotFoundException. The edge must be a
                // KeyValueContainer<string, object> for the cast that removes the id property.
                string sourceId = sourceProp.ToString();
                    
                edge.Source = nodesCache[sourceId];
                ((KeyValueContainer<string, object>)edge).RemoveProperty("Source");
                    
                object targetProp = edge["Target"];

                if (null == targetProp)
                {
                    throw new GraphXmlSerializerException("Target of edge was not defined");
                }

                string targetId = targetProp.ToString();
                    
                edge.Target = nodesCache[targetId];
                ((KeyValueContainer<string, object>)edge).RemoveProperty("Target");

                // Edges with a null endpoint are skipped and never added to the graph.
                if (null == edge.Target || null == edge.Source)
                {
                    continue;
                }

                graph.AddEdge(edge);
                edge.NotificationEnabled = true;
            }
        }
        
        protected static KeyValueContainer<string, object> DeserializeElement(XElement element)
        {
            return GraphElementXmlSerializer.Deserialize(element);
        }

        protected static void DeserializeNodes(
                XElement element,
                IGraph graph,
                AbstractGraphFactory factory,
                out Dictionary<string, INode> nodesCache)
        {
            if (null == element)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == factory)
            {
                throw new ArgumentNullException(nameof(factory));
            }
            // A new cache on every call, keyed by node.Id.
            nodesCache = new Dictionary<string, INode>();

            XElement container = element.Element(Xml.Elements.Nodes);

            if (null == container)
            {
                throw new GraphXmlSerializerException("missing nodes element");
            }

            foreach (XElement xNode in container.Elements())
            {
                KeyValueContainer<string, object> kvContainer = DeserializeElement(xNode);
                INode node = factory.CreateNode(kvContainer.Properties);

                graph.AddNode(node);
                // A duplicate node id makes Dictionary.Add throw ArgumentException after the node
                // was already added to the graph.
                nodesCache.Add(node.Id, node);
            }
        }

        protected static void DeserializeProperties(XElement element, IKeyValueContainer<string, object> graphElement)
        {
            if (null == element)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (null == graphElement)
            {
                throw new ArgumentNullException(nameof(graphElement));
            }
            XElement properties = element.Element(Xml.Elements.Properties);

            if (null == properties)
            {
                throw new GraphXmlSerializerException("missing properties element");
            }

            foreach (XElement xProperty in properties.Elements())
            {
                // Each property child should hold key and value elements. Entries with an empty
                // key or a blank value are skipped, and values are stored as strings. Example: key
                // "Color" with value "red" sets graphElement["Color"] = "red", while a value of "
                // " sets nothing.
                XElement key = xProperty.Element(Xml.Elements.Property.Key);

                if (!string.IsNullOrEmpty(key?.Value))
                {
                    XElement value = xProperty.Element(Xml.Elements.Property.Value);

                    if (!string.IsNullOrWhiteSpace(value?.Value))
                    {
                        graphElement[key.Value] = value.Value;
                    }
                }
            }
        }

        public static void Serialize(IGraph graph, string file)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException(nameof(file));
            }

            // Creates or overwrites the file as UTF-8, and the writer is flushed and closed after
            // writing.
            XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);

            Serialize(graph, writer);

            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Hint: not closed!
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="stream"></param>
        public static void Serialize(IGraph graph, Stream stream)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == stream)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

            Serialize(graph, writer);
            // Flushing pushes the buffered XML into the stream, and the caller keeps ownership of
            // that stream.
            writer.Flush();
        }

        public static void Serialize(IGraph graph, XmlWriter writer)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (null == writer)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // OfType<object> turns the XElement arrays into object arrays for the content
            // parameter.
            XElement nodes = new XElement(Xml.Elements.Nodes, CreateNodeElements(graph).OfType<object>().ToArray());
            XElement edges = new XElement(Xml.Elements.Edges, CreateEdgeElements(graph).OfType<object>().ToArray());
            
            // A UTF-8 declaration with standalone "yes" precedes the graph element.
            XDocument doc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement(Xml.Elements.Graph, nodes, edges));

            doc.Save(writer);
        }
        
        public static XElement Serialize(IGraph graph)
        {
            if (null == graph)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            XElement nodes = new XElement(Xml.Elements.Nodes, CreateNodeElements(graph).OfType<object>().ToArray());
            XElement edges = new XElement(Xml.Elements.Edges, CreateEdgeElements(graph).OfType<object>().ToArray());
            
            // Same structure as the writer overloads but with no declaration; the result can go
            // straight to Deserialize(XElement, ...).
            XElement root = new XElement(Xml.Elements.Graph, nodes, edges);

            return root;
        }
    }
}
