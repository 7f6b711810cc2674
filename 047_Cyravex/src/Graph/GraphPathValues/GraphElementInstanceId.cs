namespace Cyravex.Graph.GraphPathValues
{
    /// <summary>
    /// Names a graph element, and for an element copied from a template group, which copy
    /// (its template instance index).
    /// </summary>
    public class GraphElementInstanceId
    {
        public GraphElementInstanceId(IGraphElement graphElement, int? templateInstanceIndex = null)
        {
            GraphElement = graphElement ?? throw new ArgumentNullException(nameof(graphElement));
            TemplateInstanceIndex = templateInstanceIndex;
        }

        public IGraphElement GraphElement { get; }

        public int? TemplateInstanceIndex { get; }
    }
}
