/*
 * Compares two graphs by counting their nodes and edges, then comparing them position by position
 * with GraphElementAssert. Order therefore matters, and equal graphs listed in a different order
 * fail. A non-empty message replaces the default text for count mismatches.
 */
using Cyravex.Graph;
using System.Linq;

namespace Cyravex.Test
{
    public static class GraphAssert
    {
        #region static methods
        public static void AreEqual(IGraph expected, IGraph actual, string message = null)
        {
            var eNodes = expected.Nodes.ToList();
            var aNodes = actual.Nodes.ToList();
            var eEdges = expected.Edges.ToList();
            var aEdges = actual.Edges.ToList();


            // Node counts are checked before edge counts, so when both differ the node error is
            // reported.
            if (eNodes.Count != aNodes.Count)
            {
                if (string.IsNullOrEmpty(message))
                {
                    throw new GraphAssertException("differen number of nodes");
                }
                throw new GraphAssertException(message);
            }

            if (eEdges.Count != aEdges.Count)
            {
                if (string.IsNullOrEmpty(message))
                {
                    throw new GraphAssertException("differen number of edges");
                }
                throw new GraphAssertException(message);
            }

            // Nodes at the same index are compared, so both graphs must list them in the same
            // order.
            for (int index = 0; index < eNodes.Count; index++)
            {
                try
                {
                    GraphElementAssert.AreEqual(eNodes[index], aNodes[index]);
                }
                catch (CollectionAssertException e)
                {
                    // With no message, a CollectionAssertException from the element check is
                    // wrapped as the inner exception of a GraphAssertException.
                    if (string.IsNullOrEmpty(message))
                    {
                        throw new GraphAssertException("differen properties", e);
                    }
                }
            }

            for (int index = 0; index < eEdges.Count; index++)
            {
                try
                {
                    GraphElementAssert.AreEqual(eEdges[index], aEdges[index]);
                }
                catch (CollectionAssertException e)
                {
                    if (string.IsNullOrEmpty(message))
                    {
                        throw new GraphAssertException("differen properties", e);
                    }
                }
            }
        }
        #endregion
    }
}
