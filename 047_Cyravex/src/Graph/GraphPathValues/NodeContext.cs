/*
 * Carries a node plus options for one node term: whether to write the node's type name, and which
 * property to write.
 */
namespace Cyravex.Graph.GraphPathValues
{
    public class NodeContext
    {
        public NodeContext(INode node, bool includeType = true, string property = null)
        {
            Node = node;
            Property = property;
            IncludeType = includeType;
        }

        public bool IncludeType { get; set; }

        public INode Node { get; set; }

        public string Property { get; set; }
    }
}
