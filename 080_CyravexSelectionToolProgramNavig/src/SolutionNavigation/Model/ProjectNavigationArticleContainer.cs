/*
 * Presents an article container as a read-only tree node: it has no modifier and no icon, is
 * always visible, and matches another node when both wrap the same identifiable.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class ProjectNavigationArticleContainer : IProjectNavigationArticleContainer
    {
        public ProjectNavigationArticleContainer(ISolutionGraph graph, ArticleContainer identifiable)
        {
            // Must be set before the parent lookup, because Identifiable reads it.
            ArticleContainer = identifiable;
            // A container that is not under a project is assigned to a library pseudo-project, so
            // Container is never null.
            Container = graph.GetParent(Identifiable) as Project ?? new LibraryPseudoProject();
        }

        #region Implementation of IProjectNavigationArticleContainer

        public ArticleContainer ArticleContainer { get; }

        #endregion

        #region Implementation of IProjectNavigationObject

        public ITreeModifier Modifier => null;

        public object Icon => null;

        public Identifiable Identifiable => ArticleContainer;

        public string Name => Identifiable.Name;

        public Project Container { get; }

        public bool IsVisible(ISolutionGraph graph)
        {
            return true;
        }

        public bool IsSameItem(IProjectNavigationObject item)
        {
            return item.Identifiable == Identifiable;
        }

        #endregion
    }
}
