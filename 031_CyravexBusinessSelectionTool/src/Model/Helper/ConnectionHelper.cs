/*
 * Creates, queries and removes typed Connection edges in a solution graph. Add checks that both
 * endpoints are already nodes and that the connection is new, then sets Source and Target and
 * inserts the edge. Queries either use the breadth-first search helpers or read a node's own
 * edges, filtered by connection type or by a predicate. Remove checks that each connection is in
 * the graph before removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public static class ConnectionHelper
    {
        public static void Add(ISolutionGraph graph, Connection connection, Identifiable source, Identifiable target)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            // Endpoint nodes must already be in the graph, so callers add the nodes first and then
            // connect them.
            if (graph.Exists(source) == false)
            {
                throw new SolutionGraphException("source (ID:" + ((Identifiable)source).Id + ") does not exist in Graph");
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }
            if (graph.Exists(target as Identifiable) == false)
            {
                throw new SolutionGraphException("target (ID:" + ((Identifiable)target).Id + ") does not exist in Graph");
            }
            // A Connection instance can be added only once; passing it to Add again throws here.
            if (graph.Exists(connection))
            {
                throw new SolutionGraphException("connection (ID:" + connection.Id + ") exists");
            }
            // Source and Target are set here, replacing any values the caller gave, before the
            // edge is inserted.
            connection.Source = source;
            connection.Target = target;

            graph.AddEdge(connection);
        }

        // returns outgoing and incoming connections of a certain connection type
        public static IEnumerable<Connection> GetAllConnections(this ISolutionGraph graph, Identifiable identifiable, string connectionType)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (identifiable == null)
            {
                throw new ArgumentNullException(nameof(identifiable));
            }

            // find outgoing connections
            var connections = Search<IGraph, INode, IEdge>.BreathFirst
                .OutgoingEdges(graph, identifiable)
                .OfType<Connection>()
                .Where(conn => conn.ConnectionType == connectionType)
                .ToList();

            // find incoming connections
            connections.AddRange(Search<IGraph, INode, IEdge>.BreathFirst
                .IncomingEdges(graph, identifiable)
                .OfType<Connection>()
                .Where(conn => conn.ConnectionType == connectionType));

            // Outgoing matches come first, then incoming ones, with no removal of duplicates.
            return connections;
        }

        public static IEnumerable<Connection> GetConnections(ISolutionGraph graph, Identifiable identifiable, bool identifiableIsTarget = false,
            Func<Connection, bool> predicate = null)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (identifiable == null)
            {
                throw new ArgumentNullException(nameof(identifiable));
            }
            // A null predicate becomes one that accepts every connection, so the Where filter can
            // always run.
            if (predicate == null)
            {
                predicate = connection => true;
            }
            // identifiableIsTarget selects incoming edges, where identifiable is the target,
            // instead of outgoing edges, where it is the source.
            return
                identifiableIsTarget
                    ? Search<IGraph, INode, IEdge>.BreathFirst.IncomingEdges(graph, identifiable).OfType<Connection>().Where(item => predicate(item)) as IEnumerable<Connection>
                    : Search<IGraph, INode, IEdge>.BreathFirst.OutgoingEdges(graph, identifiable).OfType<Connection>().Where(item => predicate(item));
        }

        public static IEnumerable<Connection> GetConnections(ISolutionGraph solutionGraph, params string[] connectionTypes)
        {
            var graph = solutionGraph as Graph.Graph;
            // An empty type list returns an empty sequence before the graph type is checked, so
            // null comes back only for a non-empty list on a graph that is not Graph.Graph.
            if (!connectionTypes.Any())
            {
                return Enumerable.Empty<Connection>();

            }
            if (graph == null)
            {
                return null;
            }

            // Scans every edge of the graph instead of starting from a node.
            return graph.Edges.OfType<Connection>()
                .Where(conn => connectionTypes.Contains(conn.ConnectionType));
        }

        public static IEnumerable<Connection> GetDirectIncomingConnections(ISolutionGraph graph, Identifiable identifiable, Func<Connection, bool> predicate = null)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (identifiable == null)
            {
                throw new ArgumentNullException(nameof(identifiable));
            }
            if (predicate == null)
            {
                predicate = connection => true;
            }
            // Reads only the edges attached to identifiable itself, without the breadth-first
            // search.
            return graph.GetIncomingEdges(identifiable).OfType<Connection>().Where(item => predicate(item));
        }

        public static IEnumerable<Connection> GetDirectOutgoingConnections(
            ISolutionGraph graph,
            Identifiable identifiable,
            Func<Connection, bool> predicate = null)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (identifiable == null)
            {
                throw new ArgumentNullException(nameof(identifiable));
            }
            if (predicate == null)
            {
                predicate = connection => true;
            }
            return graph.GetOutgoingEdges(identifiable).OfType<Connection>().Where(item => predicate(item));
        }

        public static void Remove(ISolutionGraph graph, params Connection[] connections)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (connections == null)
            {
                throw new ArgumentNullException(nameof(connections));
            }
            // Connections are removed one at a time; if a later one is missing, the exception
            // leaves the earlier ones already removed.
            foreach (var connection in connections)
            {
                if (false == graph.Exists(connection))
                {
                    throw new SolutionGraphException("connection does not exist");
                }
                graph.Remove(connection);
            }
        }
    }
}
