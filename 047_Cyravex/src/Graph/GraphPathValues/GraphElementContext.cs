namespace Cyravex.Graph.GraphPathValues
{
    /// <summary>
    /// Tells GraphElementTerm which element to render by id and, for a template copy, its index.
    /// </summary>
    public class GraphElementContext : GraphElementInstanceId
    {
        public GraphElementContext(IGraphElement graphElement, int? templateInstanceIndex = null)
            : base(graphElement, templateInstanceIndex)
        {
        }
    }
}
