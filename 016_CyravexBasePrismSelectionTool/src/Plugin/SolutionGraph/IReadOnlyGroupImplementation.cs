/*
 * Exposes a group's underlying business Project, which may be null.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    using Cyravex.Business.SelectionTool.Model;

    public interface IReadOnlyGroupImplementation
    {
        Project? Project { get; }
    }
}
