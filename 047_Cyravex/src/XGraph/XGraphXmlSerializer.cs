/*
 * Converts an XGraph to and from XML shaped as graph, then nodes/node, then edges/edge.
 * Deserialization can walk an XElement tree or stream through an XmlReader. Both paths first build
 * all nodes through the factory and index them by Id, then resolve each edge's Source and Target
 * ids against that index, so node data must be read before edges. Serialization writes nodes and
 * then edges, each sorted by Id, turning element properties into attributes and child elements via
 * GraphElementXmlSerializer. Serialization and node loading require the graph to be the concrete
 * XGraph type.
 */
using Cyravex.Graph;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Cyravex.XGraph
{
    public class XGraphXmlSerializer : GraphXmlSerializerBase
    {
        #region Methods

        /// <summary>
        /// rootElement must itself be the graph element, not a document that contains it. Nodes are
        /// cached before edges because edges refer to nodes by Id. Unlike the reader overload, a
        /// missing nodes element throws here.
        /// </summary>
        public static IXGraph Deserialize( XElement rootElement, AbstractGraphFactory factory )
        {
            if( rootElement == null )
                throw new ArgumentNullException( "rootElement" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );

            if( rootElement.Name != "graph" )
                throw new GraphException( "missing graph element in xml file" );

            IXGraph graph = factory.CreateGraph();
            Dictionary<string, IXNode> nodesCache;
            DeserializeNodes( rootElement, graph, factory, out nodesCache );
            // Edges are wired into the cached nodes rather than passed the graph, so they reach
            // the graph only through their endpoints.
            DeserializeEdges( rootElement, factory, nodesCache );

            return graph;
        }

        public static IXGraph Deserialize( Stream stream, AbstractGraphFactory factory )
        {
            var graphReader = new XmlTextReader( stream );
            // With no resolver, the reader does not fetch external resources such as DTDs that the
            // input refers to.
            graphReader.XmlResolver = null;
            IXGraph graph = Deserialize( graphReader, factory );
            graphReader.Close();
            return graph;
        }

        /// <summary>
        /// The url is a file path or URI that XmlTextReader opens. An empty string is rejected
        /// before any reader is created.
        /// </summary>
        public static IXGraph Deserialize( string url, AbstractGraphFactory factory )
        {
            if( string.IsNullOrEmpty( url ) )
                throw new ArgumentNullException( "url" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );

            var graphReader = new XmlTextReader( url );
            graphReader.XmlResolver = null;
            IXGraph            graph  = Deserialize( graphReader, factory );
            graphReader.Close();
            return graph;
        }

        /// <summary>
        /// Deserializes a graph from an xml stream
        /// </summary>
        /// <param name="graphReader">The xml reader containing the xml</param>
        /// <param name="factory">The factory to use to create the return value</param>
        /// <returns>the deserialized graph</returns>
        public static IXGraph Deserialize( XmlReader graphReader, AbstractGraphFactory factory )
        {
            if( graphReader == null )
                throw new ArgumentNullException( "graphReader" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );


            // MoveToContent skips the declaration, comments and whitespace, so the name check sees
            // the root element.
            graphReader.MoveToContent();

            if( graphReader.Name != "graph" )
                throw new GraphException( "missing graph element in xml file" );
            IXGraph graph = factory.CreateGraph();
            // A document without nodes yields an empty graph, and one without edges yields a graph
            // with nodes only. For example, <graph><nodes/></graph> loads no nodes and then
            // returns early at the edges lookup.
            if( !graphReader.ReadToFollowing( "nodes" ) )
                return graph;
            Dictionary<string, IXNode> nodesCache;

            // ReadSubtree keeps node parsing inside the nodes element. Disposing it leaves the
            // outer reader at that element's end, so the search for edges starts after it.
            using( XmlReader reader = graphReader.ReadSubtree() )
            {
                DeserializeNodes( reader, graph, factory, out nodesCache );
            }

            if( !graphReader.ReadToFollowing( "edges" ) )
                return graph;

            using( XmlReader reader = graphReader.ReadSubtree() )
            {
                // nodesCache is assigned by the time this runs, because reaching it requires the
                // nodes block to have completed.
                DeserializeEdges( reader, factory, nodesCache );
            }

            return graph;
        }

        static void DeserializeEdges( XElement element, AbstractGraphFactory factory,
            Dictionary<string, IXNode> nodesCache )
        {
            if( element == null )
                throw new ArgumentNullException( "element" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );

            // Descendants searches every level below the given element, so edge elements are found
            // however deeply they are nested.
            foreach( XElement edgeNode in element.Descendants( XName.Get( "edge" ) ) )
            {
                KeyValueContainer<string, object> container = DeserializeElement( edgeNode );
                // The factory builds the edge from the raw property dictionary, which still holds
                // Source and Target as node ids.
                IXEdge edge = factory.CreateEdge( container.GetPropertyDictionary().ToDictionary( x => x.Key, x => x.Value ) );
                // Notifications stay off while the endpoints are assigned and the id properties
                // removed. They are turned back on only once the edge is wired.
                edge.NotificationEnabled = false;

                object sourceObject = edge["Source"];
                if( sourceObject == null )
                    throw new XGraphXmlSerializerException( "Source of edge was not defined" );

                string source = sourceObject.ToString();
                // The indexer throws KeyNotFoundException when the id names no loaded node. Once
                // resolved, the id property is removed so it does not stay as an ordinary property
                // beside the real Source.
                edge.Source = nodesCache[source];
                ( (KeyValueContainer<string, object>)edge ).RemoveProperty( "Source" );

                object targetObject = edge["Target"];
                if( targetObject == null )
                    throw new XGraphXmlSerializerException( "Target of edge was not defined" );

                string target = targetObject.ToString();
                edge.Target = nodesCache[target];
                ( (KeyValueContainer<string, object>)edge ).RemoveProperty( "Target" );
                if( edge.Target == null )
                    throw new NullReferenceException( "Target of edge is null" );
                if( edge.Source == null )
                    throw new NullReferenceException( "Source of edge is null" );
                // This path registers the edge through NodeHelper, whereas the reader path below
                // calls UncheckedAddEdge on each endpoint itself.
                NodeHelper.AddEdge( edge );

                edge.NotificationEnabled = true;
            }
        }

        #region Deserialization

        static void DeserializeNodes( XElement element, IXGraph graph, AbstractGraphFactory factory,
            out Dictionary<string, IXNode> nodesCache )
        {
            if( element == null )
                throw new ArgumentNullException( "element" );
            if( graph == null )
                throw new ArgumentNullException( "graph" );

            // The cast check is needed because nodes are inserted through XGraph's
            // InternalAddNode, which IXGraph does not expose.
            if( graph as XGraph == null )
                throw new XGraphXmlSerializerException( "graph is not of type XGraph" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );

            nodesCache = new Dictionary<string, IXNode>();

            // Only the first direct nodes child is used, and node elements must be its direct
            // children.
            var nodes = element.Elements( XName.Get( "nodes" ) ).FirstOrDefault();
            if( nodes == null )
                throw new XGraphXmlSerializerException( "missing nodes element" );
            foreach( XElement nodeNode in nodes.Elements( XName.Get( "node" ) ) )
            {
                KeyValueContainer<string, object> container = DeserializeElement( nodeNode );

                IXNode node = factory.CreateNode( container.GetPropertyDictionary().ToDictionary( x => x.Key, x => x.Value ) );
                ( (XGraph)graph ).InternalAddNode( node, false );
                // Node ids must be unique. Dictionary.Add throws ArgumentException on a repeated
                // Id, and by then that node has already been added to the graph.
                nodesCache.Add( node.Id, node );
            }
        }

        /// <summary>
        /// Both DeserializeElement overloads delegate to GraphElementXmlSerializer and return the
        /// element's properties as a key/value container for the factory to consume.
        /// </summary>
        static KeyValueContainer<string, object> DeserializeElement( XElement element )
        {
            return GraphElementXmlSerializer.Deserialize( element );
        }

        static void DeserializeEdges( XmlReader element, AbstractGraphFactory factory, Dictionary<string, IXNode> nodesCache )
        {
            if( element == null )
                throw new ArgumentNullException( "element" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );

            // ReadToFollowing moves forward in document order, so it visits every edge element in
            // the subtree. Each edge is read through its own subtree reader, so its content is
            // consumed before the next search.
            while( element.ReadToFollowing( "edge" ) )
            {
                KeyValueContainer<string, object> container;
                using( XmlReader reader = element.ReadSubtree() )
                {
                    container = DeserializeElement( reader );
                }
                IXEdge edge = factory.CreateEdge( container.GetPropertyDictionary().ToDictionary( x => x.Key, x => x.Value ) );
                edge.NotificationEnabled = false;

                object sourceObject = edge["Source"];
                if( sourceObject == null )
                    throw new XGraphXmlSerializerException( "Source of edge was not defined" );

                string source = sourceObject.ToString();
                // Here the edge is added to each endpoint directly through UncheckedAddEdge, which
                // skips AddEdge's duplicate and endpoint checks.
                IXNode sourceNode = nodesCache[source];
                edge.Source = sourceNode;
                sourceNode.UncheckedAddEdge( edge );
                ( (KeyValueContainer<string, object>)edge ).RemoveProperty( "Source" );

                object targetObject = edge["Target"];
                if( targetObject == null )
                    throw new XGraphXmlSerializerException( "Target of edge was not defined" );

                string target = targetObject.ToString();
                IXNode targetNode = nodesCache[target];
                edge.Target = targetNode;
                // A self-loop has the same node at both ends, so it is added only once. For an
                // edge from A to A, A's list gains one entry, not two.
                if( sourceNode != targetNode )
                {
                    targetNode.UncheckedAddEdge( edge );
                }
                ( (KeyValueContainer<string, object>)edge ).RemoveProperty( "Target" );

                if( edge.Target == null )
                    throw new NullReferenceException( "Target of edge is null" );
                if( edge.Source == null )
                    throw new NullReferenceException( "Source of edge is null" );

                edge.NotificationEnabled = true;
            }
        }

        static KeyValueContainer<string, object> DeserializeElement( XmlReader subTreeReader )
        {
            return GraphElementXmlSerializer.DeserializeProperties( subTreeReader );
        }

        static void DeserializeNodes( XmlReader element, IXGraph graph, AbstractGraphFactory factory,
            out Dictionary<string, IXNode> nodesCache )
        {
            if( element == null )
                throw new ArgumentNullException( "element" );
            if( graph == null )
                throw new ArgumentNullException( "graph" );

            if( graph as XGraph == null )
                throw new XGraphXmlSerializerException( "graph is not of type XGraph" );
            if( factory == null )
                throw new ArgumentNullException( "factory" );
            nodesCache = new Dictionary<string, IXNode>();
            // This positions the subtree reader on the nodes element so the node search starts
            // inside it.
            element.MoveToContent();
            while( element.ReadToFollowing( "node" ) )
            {
                KeyValueContainer<string, object> container;
                using( XmlReader reader = element.ReadSubtree() )
                {
                    container = DeserializeElement( reader );
                }

                IXNode node = factory.CreateNode( container.GetPropertyDictionary().ToDictionary( x => x.Key, x => x.Value ) );
                ( (XGraph)graph ).InternalAddNode( node, false );
                nodesCache.Add( node.Id, node );
            }
        }

        #endregion

        #region Serialization

        static object[] CreateEdgeElements( IXGraph graph )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            // Sorting by Id makes the output independent of the graph's internal order, so the
            // same graph always serializes to the same XML. The Cast to object lets the array be
            // passed as XElement content.
            return graph.Edges.OrderBy( edge => edge.Id ).Select( edge => CreateElement( "edge", edge ) ).Cast<object>().ToArray();
        }

        #region Create-/TryCreateElement

        /// <summary>
        /// Produces the element with the Type attribute first when it is set, then the remaining
        /// attribute-form properties sorted by local name, then the properties child only if it has
        /// child elements.
        /// </summary>
        public static XElement CreateElement( string elementName, IGraphElement element )
        {
            const string propertyNameType = "Type";

            // Type is kept out of the properties element because it is written separately from
            // element.Type.
            var deniedProperties = new List<string>
            {
                propertyNameType
            };

            XElement propertyNode = GraphElementXmlSerializer.CreatePropertiesElement( element, deniedProperties );
            // Ordering by local name keeps attribute order stable; for example, properties Name
            // and Id are written as Id, then Name.
            IOrderedEnumerable<XAttribute> orderedEnumerable = ExtractAttributes( propertyNode ).OrderBy( attribute => attribute.Name.LocalName );
            var elementContent = new List<object>();
            if( !string.IsNullOrEmpty( element.Type ) )
            {
                elementContent.Add( new XAttribute( XName.Get( propertyNameType ), element.Type ) );
            }
            elementContent.AddRange( orderedEnumerable );

            if( propertyNode.HasElements )
            {
                elementContent.Add( propertyNode );
            }
            return new XElement( XName.Get( elementName ), elementContent.ToArray() );
        }

        static object[] CreateNodeElements( IXGraph graph )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            // Nodes are emitted in Id order, just as edges are.
            return graph.Nodes.OrderBy( node => node.Id ).Select( node => CreateElement( "node", node ) ).Cast<object>().ToArray();
        }

        #endregion

        #region Methods

        public static void Serialize( IXGraph graph, string file )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            if( string.IsNullOrEmpty( file ) )
                throw new ArgumentNullException( "file" );

            // Unformatted output is the default for the file overload.
            Serialize( graph, file, false );
        }

        /// <summary>
        /// Serializes a graph to an xml file
        /// </summary>
        /// <param name="graph">The graph to serialize</param>
        /// <param name="file">The name / full path for the xml file</param>
        /// <param name="setFormatting">if true the writer will write indented xml</param>
        public static void Serialize( IXGraph graph, string file, bool setFormatting )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            if( string.IsNullOrEmpty( file ) )
                throw new ArgumentNullException( "file" );

            // The writer creates or overwrites the file in UTF-8 and closes it once the graph has
            // been written.
            var xmlwriter = new XmlTextWriter( file, Encoding.UTF8 );
            if( setFormatting )
            {
                SetWriterFormatting( xmlwriter );
            }
            Serialize( graph, xmlwriter );

            xmlwriter.Flush();
            xmlwriter.Close();
        }

        /// <summary>
        /// <para>Serializes a graph to an xml stream</para>
        /// </summary>
        /// <param name="graph">The graph to serialize</param>
        /// <param name="stream">The stream to write to</param>
        public static void Serialize( IXGraph graph, Stream stream )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            if( stream == null )
                throw new ArgumentNullException( "stream" );

            Serialize( graph, stream, false );
        }

        /// <summary>
        /// Serializes a graph to an xml stream
        /// </summary>
        /// <param name="graph">The graph to serialize</param>
        /// <param name="stream">The stream to write to</param>
        /// <param name="setFormatting">if true the writer will write indented xml</param>
        public static void Serialize( IXGraph graph, Stream stream, bool setFormatting )
        {
            // The writer is flushed but never closed, so the stream stays open and remains the
            // caller's to dispose.
            var xmlwriter = new XmlTextWriter( stream, Encoding.UTF8 );

            if( setFormatting )
            {
                SetWriterFormatting( xmlwriter );
            }

            Serialize( graph, xmlwriter );

            xmlwriter.Flush();
        }

        public static void Serialize( IXGraph graph, XmlWriter writer )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );
            if( writer == null )
                throw new ArgumentNullException( "writer" );
            // Nodes are written before edges, which is the order both deserializers need to
            // resolve edge endpoints.
            XElement nodesElement = new XElement( XName.Get( "nodes" ), CreateNodeElements( graph ) );
            XElement edgesElement = new XElement( XName.Get( "edges" ), CreateEdgeElements( graph ) );
            XDocument doc = new XDocument( new XDeclaration( "1.0", "utf-8", "yes" ), new XElement( XName.Get( "graph" ), nodesElement, edgesElement ) );
            doc.Save( writer );
        }

        /// <summary>
        /// This overload does no argument checks of its own; null or non-XGraph input is rejected
        /// by the inner Serialize call.
        /// </summary>
        public static string SerializeAsString( IXGraph graph, bool setFormatting )
        {
            using( var ms = new Utf8StringWriter() )
            {
                using( var xmlwriter = new XmlTextWriter( ms ) )
                {
                    if( setFormatting )
                    {
                        SetWriterFormatting( xmlwriter );
                    }

                    Serialize( graph, xmlwriter );

                    xmlwriter.Flush();
                }
                return ms.ToString();
            }
        }

        /// <summary>
        /// Returns the graph element without a declaration, for embedding in a larger tree or for
        /// the XElement Deserialize overload.
        /// </summary>
        public static XElement Serialize( IXGraph graph )
        {
            if( graph == null )
                throw new ArgumentNullException( "graph" );
            if( graph as XGraph == null )
                throw new GraphException( "graph is not of type XGraph" );

            XElement nodesElement = new XElement( XName.Get( "nodes" ), CreateNodeElements( graph ) );
            XElement edgesElement = new XElement( XName.Get( "edges" ), CreateEdgeElements( graph ) );
            return new XElement( "graph", nodesElement, edgesElement );
        }

        static void SetWriterFormatting( XmlTextWriter writer )
        {
            if( writer == null )
                throw new ArgumentNullException( "writer" );
            // Indented output uses two spaces per level.
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 2;
            writer.IndentChar = ' ';
        }

        #endregion

        /// <summary>
        /// A plain StringWriter reports UTF-16 as its Encoding. Overriding it to UTF-8 makes the
        /// XML writer declare utf-8 in the string it produces.
        /// </summary>
        class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        #endregion

        #endregion
    }
}
