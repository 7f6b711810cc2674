/*
 * Marks two graph elements as the ends of a sizer with a "SizerConnection" property ("Source" or
 * "Target"), joins them with a new edge of type "Sizer", and finds such edges again.
 * AddSizerConnection finds the ends only through those markers, so AddSizerIdentifier must run
 * first, and RemoveSizerIdentifier clears the markers afterwards. GetConnection finds the sizer
 * edge that links the given sub graphs. GetConnectedSizerSubGraph starts at a sub graph's root
 * node, crosses a sizer edge to the node at its other end, and builds a sub graph from that node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    /// <summary>
    /// Helper for SizerGraphs.
    /// </summary>
    public static class SizerGraphHelper
    {
        /// <summary>
        /// The same key is written by AddSizerIdentifier, cleared by RemoveSizerIdentifier and
        /// searched for by GetSizerIdentifiableByPropertyValue, so the three must agree on it.
        /// </summary>
        private const string SizerPropertyKey = "SizerConnection";

        /// <summary>
        /// Gets the connection representing the sizer.
        /// </summary>
        public static Connection GetConnection(ISolutionGraph solutionGraph, IEnumerable<ISolutionGraph> subGraphs)
        {
            // The elements of all the given sub graphs are collected into one pool, and an edge
            // qualifies only if both of its endpoints are in that pool.
            List<Identifiable> nodeList = subGraphs.SelectMany((ISolutionGraph x) => x.GetIdentifiables()).ToList();
            IEnumerable<INode> nodes = (IEnumerable<INode>)nodeList;
            // The first match in the "Sizer" connections that ConnectionHelper returns is taken,
            // and First throws InvalidOperationException when no edge has both ends inside the sub
            // graphs.
            return ConnectionHelper.GetConnections(solutionGraph, new[] { "Sizer" }).First((Connection x) => nodes.Contains(((Edge<INode>)x).Source) && nodes.Contains(((Edge<INode>)x).Target));
        }

        /// <summary>
        /// Gets the connection representing the sizer between the given sub graphs.
        /// </summary>
        public static Connection GetConnection(ISolutionGraph solutionGraph, params ISolutionGraph[] subGraphs)
        {
            // The cast makes the call bind to the IEnumerable overload; without it, the array
            // would bind to this params method again and recurse.
            return GetConnection(solutionGraph, (IEnumerable<ISolutionGraph>)subGraphs);
        }

        /// <summary>
        /// Adds custom properties to the source and target to identify the channels as sizer channels.
        /// </summary>
        public static void AddSizerIdentifier(IGraphElement target, IGraphElement source)
        {
            ((IKeyValueContainer<string, object>)source).AddProperty(SizerPropertyKey, "Source");
            ((IKeyValueContainer<string, object>)target).AddProperty(SizerPropertyKey, "Target");
        }

        /// <summary>
        /// Removes the identifier channel properties from the source and target again.
        /// </summary>
        public static void RemoveSizerIdentifier(IGraphElement target, IGraphElement source)
        {
            // Both methods take target before source, the reverse of the usual source-then-target
            // order.
            target.RemoveProperty(SizerPropertyKey);
            source.RemoveProperty(SizerPropertyKey);
        }

        /// <summary>
        /// Adds a new connection that is identified as sizer connection to the given graph.
        /// </summary>
        public static Connection AddSizerConnection(ISolutionGraph graph)
        {
            // One list is built so that both marker lookups scan the same snapshot of the graph.
            List<Identifiable> identifiables = graph.GetIdentifiables().ToList();
            // First throws if no element carries the "Source" marker; if several carry it, the
            // earliest one in the list is used.
            Identifiable sizerIdentifiableByPropertyValue = GetSizerIdentifiableByPropertyValue(identifiables, "Source");
            Identifiable sizerIdentifiableByPropertyValue2 = GetSizerIdentifiableByPropertyValue(identifiables, "Target");
            // The marked elements are cast to INode as the endpoints, so they must be nodes; the
            // markers stay in place until RemoveSizerIdentifier is called.
            Connection connection = new Connection
            {
                ConnectionType = "Sizer"
            };
            ((Edge<INode>)connection).Source = (INode)sizerIdentifiableByPropertyValue;
            ((Edge<INode>)connection).Target = (INode)sizerIdentifiableByPropertyValue2;
            ((IGraph<IGraph, INode, IEdge>)graph).AddEdge((IEdge)connection);
            return connection;
        }

        private static Identifiable GetSizerIdentifiableByPropertyValue(IEnumerable<Identifiable> identifiables, string value)
        {
            // Property values are compared by their ToString text, so an element matches only if
            // the key is "SizerConnection" and the value reads exactly "Source" or "Target".
            return identifiables.First((Identifiable x) => ((GraphElement)(object)x).GetProperties(true, BindingFlags.Instance | BindingFlags.Public).Any((KeyValuePair<string, object> y) => y.Key == SizerPropertyKey && y.Value.ToString() == value));
        }

        /// <summary>
        /// Gets the sub graph whose root node's connecting edge is identified as sizer connection.
        /// </summary>
        public static ISolutionGraph GetConnectedSizerSubGraph(ISolutionGraph solutionGraph, IGraph subGraph)
        {
            // Only the first root node is used; a sub graph with no root yields null.
            INode rootNode = ((IGraph<IGraph, INode, IEdge>)subGraph).RootNodes.FirstOrDefault();
            if (rootNode == null)
            {
                return null;
            }
            List<Connection> list = ConnectionHelper.GetConnections(solutionGraph, new[] { "Sizer" }).ToList();
            if (!list.Any())
            {
                return null;
            }
            // Endpoints are matched by reference, and a match as source takes precedence over a
            // match as target.
            Connection connection = list.FirstOrDefault((Connection conn) => (object)((Edge<INode>)conn).Source == (object)rootNode);
            Connection connection2 = list.FirstOrDefault((Connection conn) => (object)((Edge<INode>)conn).Target == (object)rootNode);
            if (connection != null)
            {
                // If the root is the source of a sizer edge A→B, node B is looked up in the whole
                // solution graph by its Id, and the result is built from B's outgoing edges.
                Identifiable identifiable = solutionGraph.GetIdentifiable<Identifiable>(((IIdentifiable<string>)((Edge<INode>)connection).Target).Id);
                return solutionGraph.CreateSubGraphFromOutgoingEdges(identifiable);
            }
            if (connection2 != null)
            {
                Identifiable identifiable2 = solutionGraph.GetIdentifiable<Identifiable>(((IIdentifiable<string>)((Edge<INode>)connection2).Source).Id);
                return solutionGraph.CreateSubGraphFromOutgoingEdges(identifiable2);
            }
            // The root node is not an endpoint of any sizer connection.
            return null;
        }
    }
}
