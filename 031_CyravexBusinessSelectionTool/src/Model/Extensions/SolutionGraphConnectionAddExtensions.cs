using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// ConnectionHelper.Add in the extension form in which rules and importers call it
    /// (<c>solutionGraph.Add(connection, source, target)</c>).
    /// </summary>
    public static class SolutionGraphConnectionAddExtensions
    {
        public static void Add(this ISolutionGraph graph, Connection connection, Identifiable source, Identifiable target)
            => ConnectionHelper.Add(graph, connection, source, target);
    }
}
