/*
 * Compares two graphs for a test and throws GraphAssertException at the first difference. The node
 * counts must agree first, then each expected node must be found among the actual nodes by Equals
 * and is handed to GraphElementAssert.AreEqual. Then the edge counts must agree, and each expected
 * edge must be found by Equals. A caller's message is used only for the two count checks; the
 * not-found failures always use their built-in text.
 */
using Cyravex.Graph;
using System.Linq;

namespace Cyravex.Test
{
    public static class GraphAssert<TGraph, TNode, TEdge> where TGraph : IGraph<TGraph, TNode, TEdge>
        where TNode : INode where TEdge : IEdge<TNode>
    {
        #region static methods
        public static void AreEqual(TGraph expected, TGraph actual, string message = null)
        {
            // Unlike the non-generic version, nodes are matched by Equals regardless of order.
            if (expected.Nodes.Count() != actual.Nodes.Count())
            {
                // When a message is given, it replaces the built-in text, so a failed count check
                // reports only the caller's message.
                if (string.IsNullOrEmpty(message))
                {
                    throw new GraphAssertException("different number of nodes");
                }
                throw new GraphAssertException(message);
            }

            using (var nodeEnumerator = expected.Nodes.GetEnumerator())
            {
                // The actual nodes are copied into a list once, and each lookup scans that copy.
                // Matched nodes are not removed from it, so several equal expected nodes can all
                // match the same actual node.
                var aNodes = actual.Nodes.ToList();
                while (nodeEnumerator.MoveNext())
                {
                    var expectedNode = nodeEnumerator.Current;
                    var actualNode=aNodes.FirstOrDefault(n => n.Equals(expectedNode));

                    // A node not found gives default(TNode); for reference types that is null.
                    if ((object)default(TNode) == (object)actualNode)
                        throw new GraphAssertException("expected node not found");
                    GraphElementAssert.AreEqual(expectedNode, actualNode);
                }

                // The edge count is checked only after every node has matched.
                if (expected.Edges.Count() != actual.Edges.Count())
                {
                    if (string.IsNullOrEmpty(message))
                    {
                        throw new GraphAssertException("different number of edges");
                    }
                    throw new GraphAssertException(message);
                }
            }
            using (var edgeEnumerator = expected.Edges.GetEnumerator())
            {
                // The same rule as for the nodes: every lookup scans the whole copy, and found
                // edges stay in it.
                var aEdges = actual.Edges.ToList();
                while (edgeEnumerator.MoveNext())
                {
                    var expectedEdge = edgeEnumerator.Current;
                    // Edges are only checked for presence; their properties are not compared.
                    var actualEdge = aEdges.FirstOrDefault(n => n.Equals(expectedEdge));
                    
                    if ((object)default(TEdge) == (object)actualEdge)
                        throw new GraphAssertException("expected node not found");
                }
            }
        }
        #endregion
    }
}
