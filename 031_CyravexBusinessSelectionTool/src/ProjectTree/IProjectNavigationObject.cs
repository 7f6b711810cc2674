/*
 * Base contract of project tree entries: display name and icon, the Identifiable, a Project
 * container and a tree modifier, plus visibility judged against a given solution graph and item
 * identity comparison.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectNavigationObject
    {
        ITreeModifier Modifier { get; }
        object Icon { get; }
        Identifiable Identifiable { get; }
        string Name { get; }
        Project Container { get; }

        bool IsVisible(ISolutionGraph graph);

        bool IsSameItem(IProjectNavigationObject item);
    }
}
