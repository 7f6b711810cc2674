/*
 * Builds XNode, XEdge and XGraph instances and copies them, either as prototypes that get fresh
 * keys from KeyGenerator or as clones that can keep their Ids. Creation from a property dictionary
 * goes through SetGraphElement, which splits values between persistent reflected properties and
 * AddProperty. CreateGraphFromPrototype walks the graph from its first root node, clones each node
 * once, records original-to-clone pairs in the caller's mapping and re-attaches cloned edges
 * through NodeHelper. CloneGraph clears a target, fills it with node clones, then builds edges
 * through CloneEdges from an Id map, so nodes must be in place before edges are enumerated.
 */
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cyravex.XGraph
{
    public class XGraphFactory : AbstractGraphFactory
    {
        #region Method overrides

        #region AbstractGraphFactory

        public override IXEdge CreateEdge()
        {
            return new XEdge();
        }

        public override IXEdge CreateEdge(IDictionary<string, object> properties)
        {
            var edge = new XEdge();

            // SetGraphElement removes the keys it maps onto persistent properties from the
            // caller's dictionary.
            SetGraphElement(edge, properties);

            return edge;
        }

        /// <summary>
        /// Only sets the endpoints on a new edge; the edge is not added to either node or to a
        /// graph here. Both endpoints must be XNode instances, or GraphException is thrown.
        /// </summary>
        public override IXEdge CreateEdge(IXNode source, IXNode target)
        {
            if (null == source)
            {
                throw new ArgumentException("source");
            }

            if (null == target)
            {
                throw new ArgumentException("target");
            }

            if (!(source is XNode))
            {
                throw new GraphException("source is not of type XNode");
            }

            if (!(target is XNode))
            {
                throw new GraphException("target is not of type XNode");
            }

            var edge = CreateEdge();
            edge.Source = source;
            edge.Target = target;

            return edge;
        }

        public override IXEdge CreateEdgeFromPrototype(IXEdge edge)
        {
            if (null == edge)
            {
                throw new ArgumentException("edge");
            }

            // The clone keeps what Clone copies but carries a freshly generated key instead of the
            // prototype's Id.
            var clone = (IXEdge)edge.Clone();
            clone.Id = KeyGenerator.GenerateKey();

            return clone;
        }

        /// <summary>
        /// Iterator method: the null checks and all cloning run only when the result is enumerated,
        /// and each enumeration makes new edges with new keys. Every edge endpoint must appear as a
        /// key in nodeMappings, matched with Equals, or First throws InvalidOperationException.
        /// </summary>
        public override IEnumerable<IXEdge> CreateEdgesFromPrototype(IXGraph graph, IEnumerable<KeyValuePair<IXNode, IXNode>> nodeMappings)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == nodeMappings)
            {
                throw new ArgumentNullException("nodeMappings");
            }

            // Materialised once so the per-edge lookups do not re-enumerate a lazy source such as
            // the one CreateNodesFromPrototype returns, which would create new node clones each
            // time.
            var mappings = nodeMappings.ToList();

            foreach (var edge in graph.Edges)
            {
                var clone = CreateEdgeFromPrototype(edge);

                clone.Source = mappings.First(m => m.Key.Equals(edge.Source)).Value;
                clone.Target = mappings.First(m => m.Key.Equals(edge.Target)).Value;

                yield return clone;
            }
        }

        public override IXGraph CreateGraph()
        {
            return new XGraph();
        }

        public override IXGraph CreateGraphFromPrototype(IXGraph graph, bool includeAllNodes = false)
        {
            // The mapping is filled but not returned to the caller.
            var nodeMappings = new Dictionary<IXNode, IXNode>();

            return CreateGraphFromPrototype(graph, nodeMappings, includeAllNodes);
        }

        /// <summary>
        /// nodeMappings receives one entry per cloned node, keyed by the original; since Add is
        /// used, it must not already hold any of those originals.
        /// </summary>
        public override IXGraph CreateGraphFromPrototype(IXGraph graph, IDictionary<IXNode, IXNode> nodeMappings, bool includeAllNodes = false)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            var retval = (XGraph)CreateGraph();

            // Only the first root node is a starting point; a graph without roots yields an empty
            // graph.
            IXNode rootNode = graph.RootNodes.FirstOrDefault();

            if (null == rootNode)
            {
                return retval;
            }

            // Collects the nodes whose outgoing edges get copied: a breadth-first search from the
            // root over all aggregation types, with a predicate that rejects Shared edges.
            var compositionNodes = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(graph, rootNode, null, AggregationType.All, edge => AggregationType.Shared != edge.Aggregation).ToList();
            // A root with no outgoing edges becomes a one-node graph holding a fresh-key clone of
            // it, and nodeMappings gets no entry.
            if (rootNode.GetOutgoingEdges(AggregationType.All).Any())
            {
                compositionNodes.Insert(0, rootNode);
            }
            else
            {
                retval.InternalAddNode(CreateNodeFromPrototype(rootNode), true);

                return retval;
            }

            // Original-to-clone lookups for this call; they stop a node or an edge from being
            // created twice when it is met through several edges.
            var targetNodes = new Dictionary<IXNode, IXNode>();
            var targetEdges = new Dictionary<IXEdge, IXEdge>();

            foreach (var sourceNode in compositionNodes)
            {
                foreach (var outEdge in sourceNode.GetOutgoingEdges(AggregationType.All))
                {
                    var cloneSource = targetNodes.FirstOrDefault(kvp => kvp.Key.Equals(outEdge.Source)).Value;

                    // is outEdge.Source in targetNodes?
                    if (null == cloneSource)
                    {
                        // no => create node and insert
                        cloneSource = CreateNodeFromPrototype(outEdge.Source);
                        (cloneSource).Clear();

                        retval.InternalAddNode(cloneSource, true);

                        nodeMappings.Add(outEdge.Source, cloneSource);
                        targetNodes.Add(outEdge.Source, cloneSource);
                    }

                    var cloneTarget = targetNodes.FirstOrDefault(kvp => kvp.Key.Equals(outEdge.Target)).Value;

                    // is outEdge.Target in targetNodes?
                    if (null == cloneTarget)
                    {
                        // no => create node and insert
                        if (!includeAllNodes && AggregationType.Shared == outEdge.Aggregation)
                        {
                            // Unless includeAllNodes is set, a target reached through a Shared
                            // edge is copied with plain Clone and keeps its original Id. Example:
                            // for a Shared edge A to S, S's copy keeps S's Id while A's copy has a
                            // new key.
                            cloneTarget = (IXNode)outEdge.Target.Clone();
                        }
                        else
                        {
                            cloneTarget = CreateNodeFromPrototype(outEdge.Target);
                        }

                        (cloneTarget).Clear();

                        retval.InternalAddNode(cloneTarget, true);

                        // The targetNodes check above keeps this Add from seeing the same original
                        // twice within one call.
                        nodeMappings.Add(outEdge.Target, cloneTarget);
                        targetNodes.Add(outEdge.Target, cloneTarget);
                    }

                    // is outEdge in targetEdges?
                    if (!targetEdges.Any(e => e.Key.Equals(outEdge)))
                    {
                        // no => create edge from prototype
                        var cloneEdge = CreateEdgeFromPrototype(outEdge);

                        // The cloned edge is pointed at the cloned endpoints before
                        // NodeHelper.AddEdge registers it, so it links the copies, not the
                        // prototype's nodes.
                        cloneEdge.Source = cloneSource;
                        cloneEdge.Target = cloneTarget;

                        NodeHelper.AddEdge(cloneEdge);

                        targetEdges.Add(outEdge, cloneEdge);
                    }
                }
            }

            return retval;
        }

        public override IXNode CreateNode()
        {
            return new XNode();
        }

        /// <summary>
        /// Pairs with a null key are skipped, and a later pair with the same key overwrites an
        /// earlier one through the indexer; null args gives a bare node.
        /// </summary>
        public override IXNode CreateNode(params KeyValuePair<string, object>[] args)
        {
            var retval = CreateNode();

            if (null != args)
            {
                foreach (var arg in args.Where(arg => null != arg.Key))
                {
                    retval[arg.Key] = arg.Value;
                }
            }

            return retval;
        }

        public override IXNode CreateNode(IDictionary<string, object> properties)
        {
            var node = CreateNode();

            SetGraphElement(node, properties);

            return node;
        }

        public override IXNode CreateNodeFromPrototype(IXNode node)
        {
            if (null == node)
            {
                throw new ArgumentException("node");
            }

            if (!(node is XNode))
            {
                throw new GraphException("node is not of type XNode");
            }

            var clone = (IXNode)node.Clone();
            clone.Id = KeyGenerator.GenerateKey();

            return clone;
        }

        public override IEnumerable<KeyValuePair<IXNode, IXNode>> CreateNodesFromPrototype(IEnumerable<IXNode> nodes)
        {
            if (null == nodes)
            {
                throw new ArgumentNullException("nodes");
            }

            // Lazy: each enumeration calls CreateNodeFromPrototype again and so yields new clones
            // with new keys, while the null check runs at call time.
            return nodes.Select(node => new KeyValuePair<IXNode, IXNode>(node, CreateNodeFromPrototype(node)));
        }

        public override IXGraph CreateSubGraphFromOutgoingEdges(IXGraph graph, IXNode node, AggregationType aggregation = AggregationType.Composite, Func<IXEdge, bool> predicate = null)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (!(graph is XGraph))
            {
                throw new GraphException("graph is not of type XGraph");
            }

            if (null == node)
            {
                throw new ArgumentException("node");
            }

            if (!(node is XNode))
            {
                throw new GraphException("node is not of type XNode");
            }

            var subGraph = CreateGraph();

            return CreateSubGraphFromOutgoingEdges(graph, subGraph, node, aggregation, predicate);
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Iterator method, so nothing runs until enumeration. Each endpoint is resolved by mapping
        /// the original endpoint Id through originalToClonedId and then targetNodes; both maps must
        /// cover every node the edges touch, or KeyNotFoundException follows.
        /// </summary>
        public virtual IEnumerable<IXEdge> CloneEdges(IXGraph source, Dictionary<string, IXNode> targetNodes, Dictionary<string, string> originalToClonedId,
                                                      Func<IXNode, bool> shouldCreateNewId)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (null == targetNodes)
            {
                throw new ArgumentNullException("targetNodes");
            }

            foreach (var xEdge in source.Edges)
            {
                var edge = (IXEdge)xEdge.Clone();
                edge.Source = targetNodes[originalToClonedId[xEdge.Source.Id]];
                edge.Target = targetNodes[originalToClonedId[xEdge.Target.Id]];

                // The predicate is asked about the cloned endpoints; only when it holds for both
                // does the edge get a new key, otherwise it keeps the original edge Id.
                if (shouldCreateNewId(edge.Source) && shouldCreateNewId(edge.Target))
                {
                    edge.Id = KeyGenerator.GenerateKey();
                }

                yield return edge;
            }
        }

        public override IXGraph CloneGraph(IXGraph source, IXGraph target)
        {
            // The default predicate never requests new keys, so nodes and edges keep their Ids.
            return CloneGraph(source, target, _ => false);
        }

        public IXGraph CloneGraph(IXGraph source, IXGraph target, Func<IXNode, bool> shouldCreateNewId)
        {
            if (null == source)
            {
                throw new ArgumentNullException("source");
            }

            if (!(source is XGraph))
            {
                throw new GraphException("source is not of type XGraph");
            }

            if (null == target)
            {
                throw new ArgumentNullException("target");
            }

            if (!(target is XGraph))
            {
                throw new GraphException("target is not of type XGraph");
            }

            ((XGraph)target).Clear();

            // Materialised because CloneNodes is lazy: the same clone instances must serve as
            // targetNodes values and as keys of nodeToPresentEdgesMapping.
            var clonedNodes = CloneNodes(source).ToArray();

            var targetNodes = new Dictionary<string, IXNode>();
            // Maps each source node's Id to its clone's Id. Example: node "a" with the predicate
            // true gets key k, so this map holds a to k and targetNodes holds k to the clone; with
            // the predicate false it holds a to a.
            var currentToOriginalId = new Dictionary<string, string>();

            foreach (var node in clonedNodes)
            {
                if (shouldCreateNewId(node))
                {
                    var id = KeyGenerator.GenerateKey();

                    currentToOriginalId[node.Id] = id;
                    node.Id = id;
                }
                else
                {
                    currentToOriginalId[node.Id] = node.Id;
                }

                node.Clear();
                targetNodes[node.Id] = node;

                ((XGraph)target).InternalAddNode(node, false);
            }

            var clonedEdges = CloneEdges(source, targetNodes, currentToOriginalId, shouldCreateNewId);

            // Each node receives all its edges in one AddEdge call; an edge sits in the lists of
            // both its source and its target, and a self-loop appears twice in one list.
            var nodeToPresentEdgesMapping = clonedNodes.ToDictionary(n => n, n => new List<IXEdge>());

            foreach (var edge in clonedEdges)
            {
                nodeToPresentEdgesMapping[edge.Source].Add(edge);
                nodeToPresentEdgesMapping[edge.Target].Add(edge);
            }

            foreach (var itm in nodeToPresentEdgesMapping)
            {
                itm.Key.AddEdge(itm.Value.ToArray());
            }

            return target;
        }

        public IEnumerable<IXNode> CloneNodes(IXGraph graph)
        {
            if (null == graph)
            {
                throw new ArgumentNullException("graph");
            }

            if (!(graph is XGraph))
            {
                throw new GraphException("graph is not of type XGraph");
            }

            return graph.Nodes.Select(node => (IXNode)node.Clone());
        }

        public IXGraph CreateSubGraphFromOutgoingEdges(IXGraph sourceGraph, IXGraph targetGraph, IXNode node, AggregationType aggregation = AggregationType.Composite,
                                                       Func<IXEdge, bool> predicate = null)
        {
            if (null == sourceGraph)
            {
                throw new ArgumentNullException("sourceGraph");
            }

            if (!(sourceGraph is XGraph))
            {
                throw new GraphException("sourceGraph is not of type XGraph");
            }

            if (null == targetGraph)
            {
                throw new ArgumentNullException("targetGraph");
            }

            if (!(targetGraph is XGraph))
            {
                throw new GraphException("subGraph is not of type XGraph");
            }

            if (null == node)
            {
                throw new ArgumentException("node");
            }

            if (!(node is XNode))
            {
                throw new GraphException("node is not of type XNode");
            }

            // The walk itself is done by targetGraph.AddObjectGraph from node; a null predicate is
            // replaced by one accepting every edge.
            if (null == predicate)
            {
                predicate = _ => true;
            }

            targetGraph.AddObjectGraph(node, aggregation, predicate);

            return targetGraph;
        }

        /// <summary>
        /// Works in three passes over properties and removes from the caller's dictionary each key
        /// matching a persistent, non-complex public property of the element's runtime type.
        /// </summary>
        protected void SetGraphElement(IGraphElement graphElement, IDictionary<string, object> properties)
        {
            foreach (var itm in properties)
            {
                // Source and Target are not set here but stay in the dictionary, so they reach the
                // final AddProperty pass unless the reflection pass removes them.
                if ("Source" == itm.Key || "Target" == itm.Key) continue;

                graphElement.SetProperty(itm.Key, itm.Value, true);
            }

            // set persistent, non complex properties of the graph element from properties
            foreach (var propertyInfo in graphElement.GetType().GetProperties())
            {
                // Only properties marked with PersistentAttribute and not flagged as complex
                // count; each one found in properties is set again and then removed.
                var persistentAttribute = propertyInfo.GetCustomAttributes(true).FirstOrDefault(a => a is PersistentAttribute) as PersistentAttribute;

                if (null == persistentAttribute)
                {
                    continue;
                }

                if (persistentAttribute.IsComplexType)
                {
                    continue;
                }

                if (!properties.ContainsKey(propertyInfo.Name))
                {
                    continue;
                }

                var value = properties.GetKeyValue(propertyInfo.Name);
                graphElement.SetProperty(propertyInfo.Name, value, true);

                // remove from properties
                properties.Remove(propertyInfo.Name);
            }

            // add remaining properties
            foreach (var itm in properties)
            {
                // What is left, including keys already set in the first pass that match no
                // persistent property, is also added through AddProperty.
                graphElement.AddProperty(itm.Key, itm.Value);
            }
        }
        
        #endregion
    }
}
