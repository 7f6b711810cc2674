using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Graph
{
    using Cyravex.Graph.Algorithms;

    public class GraphFactory : AbstractGraphFactory
    {
        private static void AddNodes(IGraph graph, IEnumerable<INode> nodes)
        {
            foreach (INode node in nodes)
            {
                graph.AddNode(node);
            }
        }

        public virtual System.Collections.Generic.IEnumerable<IEdge> CloneEdges(IGraph source, IGraph target)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            // Target nodes are matched by Id, so the target must already hold the cloned nodes; an
            // endpoint with no match leaves the clone's Source or Target null.
            Dictionary<string, INode> targetNodes = target.Nodes.ToDictionary(node => node.Id, node => node);

            foreach (IEdge edge in source.Edges)
            {
                IEdge clone = (IEdge)edge.Clone();
                INode outTarget;
                targetNodes.TryGetValue(edge.Source.Id, out outTarget);
                INode inTarget;
                targetNodes.TryGetValue(edge.Target.Id, out inTarget);

                clone.Source = outTarget;
                clone.Target = inTarget;

                yield return clone;
            }
        }

        /// <summary>
        /// Creates a clone of the given graph.
        /// </summary>
        /// <param name="source">The graph, which should be cloned.</param>
        /// <param name="target">The graph, to which the clone is added.</param>
        /// <returns>
        /// Returns the clone of the given graph.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// Occurs, when the given graph is null.
        /// </exception>
        public override IGraph CloneGraph(IGraph source, IGraph target)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            // clear target graph
            target.Clear();

            // create new nodes of source graph
            var newNodes = CloneNodes(source).ToList();

            // add all new nodes to the target graph
            AddNodes(target, newNodes);

            // create new edges of the source graph
            var newEdges = CloneEdges(source, target).ToList();

            // and add all new edges to the target graph
            AddEdges(target, newEdges);

            return target;
        }

        private static void AddEdges(IGraph graph, IEnumerable<IEdge> edges)
        {
            foreach (IEdge edge in edges)
            {
                graph.AddEdge(edge);
            }
        }

        /// <summary>
        /// Creates clones of the nodes of the given graph.
        /// </summary>
        /// <param name="graph">The graph, which the clones should be based on.</param>
        /// <returns>
        /// Returns the clones of the nodes of the given graph.
        /// </returns>
        public IEnumerable<INode> CloneNodes(IGraph graph)
        {
            return graph.Nodes.Select(node => (INode)node.Clone());
        }

        /// <summary>
        /// Creates an edge instance.
        /// </summary>
        /// <returns>
        /// Returns the edge instance.
        /// </returns>
        public override IEdge CreateEdge()
        {
            return new Edge();
        }

        /// <summary>
        /// Creates an edge instance.
        /// </summary>
        /// <returns>
        /// Returns the edge instance.
        /// </returns>
        public override IEdge CreateEdge(IDictionary<string, object> properties)
        {
            Edge result = new Edge();
            SetGraphElement(result, properties);
            return result;
        }

        /// <summary>
        /// Creates an edge base instance.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        /// <returns>
        /// Returns the edge instance.
        /// </returns>
        public override IEdge CreateEdge(INode source, INode target)
        {
            IEdge result = CreateEdge();
            result.Source = source;
            result.Target = target;
            return result;
        }

        /// <summary>
        /// Creates an edge instance based on the given edge.
        /// </summary>
        /// <param name="edge">The edge, which the new instance is based on.</param>
        /// <returns>
        /// Returns a new edge instance.
        /// </returns>
        public override IEdge CreateEdgeFromPrototype(IEdge edge)
        {
            IEdge result = (IEdge)edge.Clone();
            // A prototype copy gets a fresh Id, unlike Clone, which keeps the Id that CloneEdges
            // relies on.
            result.Id = KeyGenerator.GenerateKey();
            return result;
        }

        /// <summary>
        /// Creates a new edges instance based on the edges of the given graph.
        /// Note: Uses a node mapping to map edges
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="nodeMappings">The node mappings.</param>
        /// <returns>
        /// Returns a new edges instance.
        /// </returns>
        public override IEnumerable<IEdge> CreateEdgesFromPrototype(
            IGraph graph,
            IEnumerable<KeyValuePair<INode, INode>> nodeMappings)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == nodeMappings)
            {
                throw new ArgumentNullException("nodeMappings");
            }

            // The mappings are materialized because First is called twice per edge; it throws when
            // an endpoint has no mapping.
            var mappings = nodeMappings.ToList();

            // create and connect new edges
            foreach (IEdge edge in graph.Edges)
            {
                IEdge newEdge = this.CreateEdgeFromPrototype(edge);

                // get new source node
                newEdge.Source = mappings.First(m => m.Key.Id == edge.Source.Id).Value;

                // get new target node
                newEdge.Target = mappings.First(m => m.Key.Id == edge.Target.Id).Value;

                yield return newEdge;
            }
        }

        /// <summary>
        /// Creates a graph instance.
        /// </summary>
        /// <returns>
        /// Returns the graph instance.
        /// </returns>
        public override IGraph CreateGraph()
        {
            return new Graph();
        }

        /// <summary>
        /// Creates a graph instance based on the given graph.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="includeAllNodes">if set to <c>true</c> includes all nodes.</param>
        /// <returns>
        /// Returns a new instance of a graph.
        /// </returns>
        public override IGraph CreateGraphFromPrototype(IGraph graph, bool includeAllNodes = false)
        {
            IGraph result = this.CreateGraph();

            // create new nodes based on the existing ones and add them to the node mappings
            var nodeMappings = this.CreateNodesFromPrototype(graph.Nodes).ToList();

            // add nodes to the result
            AddNodes(result, nodeMappings.Select(n => n.Value));

            // create edges based on the existing ones
            IEnumerable<IEdge> edgeMappings = this.CreateEdgesFromPrototype(graph, nodeMappings);

            // add edges to the result
            AddEdges(result, edgeMappings);

            return result;
        }

        /// <summary>
        /// Creates a graph instance based on the given graph.
        /// </summary>
        /// <param name="graph">The graph.</param>
        /// <param name="nodeMappings">The node mappings.</param>
        /// <param name="includeAllNodes">if set to <c>true</c> includes all nodes.</param>
        /// <returns>
        /// Returns a new instance of a graph.
        /// </returns>
        public override IGraph CreateGraphFromPrototype(
            IGraph graph,
            IDictionary<INode, INode> nodeMappings,
            bool includeAllNodes = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates a node instance.
        /// </summary>
        /// <returns>
        /// Returns a node instance.
        /// </returns>
        public override INode CreateNode()
        {
            return new Node();
        }

        /// <summary>
        /// Creates a node instance with persistent properties defined in KeyValuePairs.
        /// </summary>
        /// <param name="args">The properties.</param>
        /// <returns>
        /// Returns a node instance.
        /// </returns>
        public override INode CreateNode(params KeyValuePair<string, object>[] args)
        {
            INode node = this.CreateNode();
            if (null != args)
            {
                foreach (var property in args)
                {
                    if (null != property.Key)
                    {
                        node[property.Key] = property.Value;
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Creates a node instance.
        /// </summary>
        /// <returns>
        /// Returns a node instance.
        /// </returns>
        public override INode CreateNode(IDictionary<string, object> properties)
        {
            INode result = CreateNode();
            SetGraphElement(result, properties);
            return result;
        }

        /// <summary>
        /// Creates a node instance based on the given node.
        /// </summary>
        /// <param name="node">The node, which the new instance is based on.</param>
        /// <returns>
        /// Returns a new node instance.
        /// </returns>
        public override INode CreateNodeFromPrototype(INode node)
        {
            INode result = (INode)node.Clone();
            result.Id = KeyGenerator.GenerateKey();
            return result;
        }

        /// <summary>
        /// Creates a new nodes instance based on the nodes of the given graph.
        /// </summary>
        /// <param name="nodes">The graph from where the nodes should be derived.</param>
        /// <returns>
        /// Returns a new nodes instance.
        /// </returns>
        public override IEnumerable<KeyValuePair<INode, INode>> CreateNodesFromPrototype(IEnumerable<INode> nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            // copy every node
            return
                nodes.Select(node => new KeyValuePair<INode, INode>(node, this.CreateNodeFromPrototype(node)));
        }

        public override IGraph CreateSubGraphFromOutgoingEdges(
            IGraph graph,
            INode node,
            AggregationType aggregation = AggregationType.Composite,
            Func<IEdge, bool> predicate = null)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == node)
            {
                throw new ArgumentNullException("node");
            }

            // create target graph which is used to return all connected nodes
            IGraph result = this.CreateGraph();

            return this.CreateSubGraphFromOutgoingEdges(graph, result, node, aggregation, predicate);
        }

        public IGraph CreateSubGraphFromOutgoingEdges(
            IGraph sourceGraph,
            IGraph targetGraph,
            INode node,
            AggregationType aggregation = AggregationType.Composite,
            Func<IEdge, bool> predicate = null)
        {
            if (null == sourceGraph)
            {
                throw new ArgumentNullException("sourceGraph");
            }

            if (null == targetGraph)
            {
                throw new ArgumentNullException("targetGraph");
            }

            if (null == node)
            {
                throw new ArgumentNullException("node");
            }

            if (null == predicate)
            {
                predicate = _ => true;
            }

            // The start node is put first and duplicates are removed, so it appears even when the
            // search does not return it.
            var nodes =
                (from n in (new[] { node }).Concat(Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(sourceGraph, node, null))
                 select n).Distinct().ToList();

            AddNodes(targetGraph, nodes);

            // create sub graph
            foreach (var n in nodes)
            {
                var outgoingEdges = sourceGraph.GetOutgoingEdges(n, aggregation).Where(predicate).ToList();

                if (!outgoingEdges.Any())
                {
                    continue;
                }

                // Edges are added as they are in the source graph and are not cloned, so a target
                // of an edge may lie outside the subgraph when the predicate or aggregation
                // differs from the search.
                AddEdges(targetGraph, outgoingEdges);
            }

            return targetGraph;
        }

        public IGraph CreateSubGraphFromOutgoingEdges(IGraph sourceGraph, IGraph targetGraph, INode node, Func<IEdge, bool> predicate)
        {
            if (null == sourceGraph)
            {
                throw new ArgumentNullException("sourceGraph");
            }

            if (null == targetGraph)
            {
                throw new ArgumentNullException("targetGraph");
            }

            if (null == node)
            {
                throw new ArgumentNullException("node");
            }

            var nodes = Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(sourceGraph, node, (INode)null, AggregationType.Composite, predicate).ToList();

            // Returns null, not the empty target graph, when the search finds no nodes.
            if (!nodes.Any())
            {
                return null;
            }

            AddNodes(targetGraph, nodes);

            // create sub graph
            foreach (var n in nodes)
            {
                foreach (var e in sourceGraph.GetOutgoingEdges(n, AggregationType.All).Where(predicate).ToList())
                {
                    switch (e.Aggregation)
                    {
                        // Shared edges are kept even when their target lies outside the subgraph;
                        // all other edges are kept only when both ends are inside it.
                        case AggregationType.Shared:
                            targetGraph.AddEdge(e);
                            break;
                        default:
                            if (targetGraph.Nodes.Contains(e.Source) && targetGraph.Nodes.Contains(e.Target))
                            {
                                targetGraph.AddEdge(e);
                            }
                            break;
                    }
                }
            }

            return targetGraph;
        }

        /// <summary>
        /// Overrides the graph.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        /// <returns>Returns the target graph.</returns>
        public IGraph OverrideGraph(IGraph source, IGraph target)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            // clear target graph
            target.Clear();

            // add nodes of source graph
            AddNodes(target, source.Nodes.ToList());

            // add edges of the source graph
            AddEdges(target, source.Edges.ToList());

            return target;
        }

        /// <summary>
        /// Should only be used within AbstractGraphFactory implementations.
        /// </summary>
        /// <param name="graphElement">The graph element.</param>
        /// <param name="properties">The properties.</param>
        protected void SetGraphElement(IGraphElement graphElement, IDictionary<string, object> properties)
        {
            foreach (var property in properties)
            {
                // The third argument is passed as true for every property; the properties argument
                // must not be null.
                graphElement.SetProperty(property.Key, property.Value, true);
            }
        }
    }
}
