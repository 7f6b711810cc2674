namespace Cyravex.Graph.GraphPathValues
{
    /// <summary>
    /// Tells EdgeTerm which edge to render and whether to add its type name and its target's type
    /// name.
    /// </summary>
    public class EdgeContext<TNode, TEdge>
        where TNode : INode
        where TEdge : IEdge<TNode>
    {
        public EdgeContext(TEdge edge, bool includeType = true, bool includeTargetType = true)
        {
            Edge = edge;
            IncludeType = includeType;
            IncludeTargetType = includeTargetType;
        }

        public TEdge Edge { get; set; }

        public bool IncludeTargetType { get; set; }

        public bool IncludeType { get; set; }
    }
}
