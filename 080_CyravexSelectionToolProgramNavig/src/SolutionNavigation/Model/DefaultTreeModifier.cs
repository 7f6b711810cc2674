using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.DragAndDrop;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    /// <summary>
    /// Tree modifier that allows every move and reports finished moves to the project tree
    /// notifier.
    /// </summary>
    public class DefaultTreeModifier : ITreeModifier
    {
        private readonly IProjectTreeItemConverter _projectTreeItemConverter;
        private readonly IProjectTreeNotifier _projectTreeNotifier;

        public DefaultTreeModifier(IProjectTreeItemConverter projectTreeItemConverter, IProjectTreeNotifier projectTreeNotifier)
        {
            _projectTreeItemConverter = projectTreeItemConverter;
            _projectTreeNotifier = projectTreeNotifier;
        }

        public bool CanMove(IEnumerable<object> data, InsertPositions position)
        {
            return true;
        }

        /// <summary>
        /// An empty move does nothing. For a non-empty move, the source project is taken from the
        /// first item only, so all items are assumed to share one container.
        /// </summary>
        /// <summary>
        /// The tree hands on what its items send: (navigation object, "Navigation") pairs.
        /// </summary>
        public void OnMoved(IEnumerable<object> data, InsertPositions position, Project target)
        {
            OnMoved(data.OfType<System.Tuple<IProjectNavigationObject, string>>().Select(tuple => tuple.Item1), target);
        }

        public void OnMoved(IEnumerable<IProjectNavigationObject> data, Project target)
        {
            var dataList = data.ToList();
            if (!dataList.Any())
            {
                return;
            }
            var movedItems = _projectTreeItemConverter.Convert(dataList);
            var sourceProject = dataList.First().Container;
            _projectTreeNotifier.NotifyMove(movedItems, sourceProject, target);
        }
    }

    /// <summary>
    /// Project with a fixed name and type that stands for the library as a move source. MoveCommand
    /// copies items from it instead of re-parenting them.
    /// </summary>
    class LibraryPseudoProject() : Project(GroupName, GroupType)
    {
        private const string GroupName = "LibraryPseudo";
        private const string GroupType = "LibraryPseudoProject";
    }
}
