/*
 * Merges the nodes and edges of one graph (left) into another (right), changing right in place;
 * right must be an XGraph because nodes are inserted through its internal add method. Both merge
 * modes clone left-side nodes and edges and clear each cloned node before adding it. Each copied
 * edge is then re-pointed at the matching node now in right, found through a map from original to
 * clone or else by equality against right's nodes, and attached with NodeHelper.AddEdge. Adding
 * keeps right's contents and brings over only what right lacks. Replacing rebuilds right from
 * left's nodes and edges plus right's own extras.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.XGraph
{
    public static class MergeTool
    {
        public enum MergeAction
        {
            AddLeftToRight,
            ReplaceLeftToRight
        }

        /// <summary>
        /// Copies the edges and nodes of left that right lacks. A left-only node is copied only if
        /// it has edges, or if it is the target of the extra edge. Example: left has edge A-B and
        /// an isolated node C, right has only A; B is cloned, C is skipped, and the cloned edge A-B
        /// is re-pointed to right's A and the clone of B.
        /// </summary>
        private static void AddLeftToRight(IXGraph left, IXGraph right, IXEdge edge = null)
        {
            var rightGraph = (XGraph) right;
            var addedLeftEdges = left.Edges.Except(right.Edges).Select(e => (IXEdge) e.Clone()).ToList();
            if (edge != null)
            {
                // The caller's edge is inserted first and is not cloned, so that object itself
                // ends up attached in right.
                addedLeftEdges.Insert(0, edge);
            }

            var sourceTargetMap = new Dictionary<IXNode, IXNode>();
            foreach (var leftTarget in left.Nodes.Except(right.Nodes))
            {
                if (edge != null)
                {
                    if (!leftTarget.Edges.Any() && !edge.Target.Equals(leftTarget))
                        continue;
                }
                else if (!leftTarget.Edges.Any())
                    continue;
                var targetClone = (IXNode) leftTarget.Clone();
                // The clone is cleared before it joins right, so its edges come only from the loop
                // below.
                targetClone.Clear();
                rightGraph.InternalAddNode(targetClone);
                sourceTargetMap.Add(leftTarget, targetClone);
            }

            foreach (var leftEdge in addedLeftEdges)
            {
                // Endpoints that were not cloned here must already exist in right, or First throws
                // InvalidOperationException.
                if (sourceTargetMap.ContainsKey(leftEdge.Source))
                    leftEdge.Source = sourceTargetMap[leftEdge.Source];
                else
                    leftEdge.Source = right.Nodes.First(n => n.Equals(leftEdge.Source));
                if (sourceTargetMap.ContainsKey(leftEdge.Target))
                    leftEdge.Target = sourceTargetMap[leftEdge.Target];
                else
                    leftEdge.Target = right.Nodes.First(n => n.Equals(leftEdge.Target));
                NodeHelper.AddEdge(leftEdge);
            }
        }


        public static void Merge(IXGraph left, IXGraph right, MergeAction mergeAction)
        {
            switch (mergeAction)
            {
                case MergeAction.AddLeftToRight:
                    AddLeftToRight(left, right);
                    break;
                case MergeAction.ReplaceLeftToRight:
                    ReplaceLeftToRight(left, right);
                    break;
            }
        }

        /// <summary>
        /// Prunes nodes and edges before merging. When adding, left-only nodes matching
        /// postRemovePredicate are removed from left so they are not copied. When replacing,
        /// right-only nodes matching that predicate and right-only edges matching
        /// edgeRemovePredicate are removed from right so they are not kept. The edge predicate is
        /// used only when replacing.
        /// </summary>
        public static void Merge(IXGraph left, IXGraph right, MergeAction mergeAction, Func<IXNode, bool> postRemovePredicate,
            Func<IXEdge, bool> edgeRemovePredicate = null)
        {
            switch (mergeAction)
            {
                case MergeAction.AddLeftToRight:
                    // ToList snapshots the candidates before RemoveNode changes left's node
                    // collection.
                    foreach (var nodeToRemove in left.Nodes.Except(right.Nodes).Where(postRemovePredicate).ToList())
                    {
                        if (left.ExistsNode(nodeToRemove))
                            left.RemoveNode(nodeToRemove);
                    }

                    Merge(left, right, MergeAction.AddLeftToRight);
                    break;
                case MergeAction.ReplaceLeftToRight:
                    foreach (var nodeToRemove in right.Nodes.Except(left.Nodes).Where(postRemovePredicate).ToList().Where(right.ExistsNode))
                    {
                        right.RemoveNode(nodeToRemove);
                    }

                    if (edgeRemovePredicate == null)
                        edgeRemovePredicate = e => false;

                    foreach (var edgeToRemove in right.Edges.Except(left.Edges).Where(edgeRemovePredicate).ToList())
                    {
                        right.RemoveEdge(edgeToRemove);
                    }

                    ReplaceLeftToRight(left, right);
                    break;
            }
        }

        public static void MergeAddLeftToRight(IXGraph left, IXGraph right, IXEdge edge)
        {
            // Unlike the private method, this entry point requires an edge.
            if (edge == null) throw new ArgumentNullException(nameof(edge));
            AddLeftToRight(left, right, edge);
        }

        /// <summary>
        /// Each left node that also exists in right, matched by equality and by Id after the
        /// optional filter on both sides, replaces right's node with its own clone. The clone's
        /// copied edges are removed first, and it then takes over every edge of the right node.
        /// </summary>
        public static void MergeNodes(IXGraph left, IXGraph right, Func<IXNode, bool> nodePredicate = null)
        {
            var leftNodes = left.Nodes.ToList();
            var rightNodes = right.Nodes.ToList();

            if (nodePredicate != null)
                leftNodes = leftNodes.Where(nodePredicate).ToList();

            if (nodePredicate != null)
                rightNodes = rightNodes.Where(nodePredicate).ToList();

            foreach (var leftNode in leftNodes)
            {
                var leftNodeClone = (IXNode) leftNode.Clone();
                if (!rightNodes.Contains(leftNodeClone))
                    continue;

                var rightNode = rightNodes.FirstOrDefault(n => n.Id == leftNodeClone.Id);
                if (rightNode == null)
                    continue;

                foreach (var edge in leftNodeClone.Edges.ToList())
                {
                    leftNodeClone.RemoveEdge(edge.Aggregation, edge);
                }

                foreach (var edge in rightNode.Edges.ToList())
                {
                    // Reference comparison picks which end of the edge moves onto the clone; the
                    // edge is then detached from the old node before that node is removed.
                    if (edge.Source == rightNode)
                    {
                        edge.Source = leftNodeClone;
                        leftNodeClone.AddEdge(edge);
                    }

                    if (edge.Target == rightNode)
                    {
                        edge.Target = leftNodeClone;
                        leftNodeClone.AddEdge(edge);
                    }

                    rightNode.RemoveEdge(edge.Aggregation, edge);
                }

                right.RemoveNode(rightNode);
                ((XGraph) right).InternalAddNode(leftNodeClone);
            }
        }

        /// <summary>
        /// Saves clones of left's edges, plus the edges and nodes of right that are absent from
        /// left, before clearing right. It then adds clones of every left node, re-adds the saved
        /// right nodes, and re-attaches both edge sets. Example: left {A, B} and right {B, C} leave
        /// right holding a clone of A, a clone of B and the original C.
        /// </summary>
        private static void ReplaceLeftToRight(IXGraph left, IXGraph right)
        {
            var rightGraph = (XGraph) right;
            var leftEdges = left.Edges.Select(e => (IXEdge) e.Clone()).ToList();
            var rightEdges = right.Edges.Except(left.Edges).ToList();
            var rightNodes = right.Nodes.Except(left.Nodes).ToList();

            // Clearing without disposal keeps the saved right-only node objects usable for
            // re-adding below.
            rightGraph.ClearWithoutDisposingNodes();

            var sourceTargetMap = new Dictionary<IXNode, IXNode>();
            foreach (var leftNode in left.Nodes)
            {
                var nodeClone = (IXNode) leftNode.Clone();
                nodeClone.Clear();
                rightGraph.InternalAddNode(nodeClone, false);
                sourceTargetMap.Add(leftNode, nodeClone);
            }

            foreach (var rightNode in rightNodes)
            {
                // Saved right nodes are cleared too, so their edges return only through the
                // rightEdges loop.
                rightNode.Clear();
                rightGraph.InternalAddNode(rightNode, false);
            }

            foreach (var leftEdge in leftEdges)
            {
                // TryGetValue leaves the value null on a miss, which falls back to searching
                // right's nodes.
                sourceTargetMap.TryGetValue(leftEdge.Source, out var sourceNode);
                if (sourceNode != null)
                    leftEdge.Source = sourceNode;
                else
                    leftEdge.Source = right.Nodes.First(n => n.Equals(leftEdge.Source));
                sourceTargetMap.TryGetValue(leftEdge.Target, out var targetNode);
                if (targetNode != null)
                    leftEdge.Target = targetNode;
                else
                    leftEdge.Target = right.Nodes.First(n => n.Equals(leftEdge.Target));
                NodeHelper.AddEdge(leftEdge);
            }

            foreach (var rightEdge in rightEdges)
            {
                // Endpoints are re-resolved by equality to the node objects now held by right.
                rightEdge.Source = right.Nodes.First(n => n.Equals(rightEdge.Source));
                rightEdge.Target = right.Nodes.First(n => n.Equals(rightEdge.Target));
                NodeHelper.AddEdge(rightEdge);
            }
        }
    }
}
