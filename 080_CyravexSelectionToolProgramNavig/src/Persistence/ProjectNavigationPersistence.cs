/*
 * Remembers, for each solution-graph node, whether its project navigation entry is collapsed, in a
 * persistent storage fetched by a fixed GUID on every access. Only the collapsed state is written,
 * and a missing entry reads as expanded, so the storage holds just the exceptions. Each
 * SetExpanded call also removes entries whose ids are no longer nodes of the solution graph, which
 * keeps the storage in step with the current project.
 */
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using Cyravex.Structures;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Program.Navigation.Persistence
{
    public class ProjectNavigationPersistence : IProjectNavigationStructuredContextContainer ,IProjectNavigationPersistence
    {
        private const string IsExpandedKey = "IsExpanded";
        private static readonly Guid StorageGuid = Guid.Parse("DD012D7F-7687-4C70-B58D-E68F38204846");
        private readonly ISolutionGraph _solutionGraph;
        private readonly IPersistentStorageContainer _persistentStorageContainer;

        public ProjectNavigationPersistence(ISolutionGraph solutionGraph, IPersistentStorageContainer persistentStorageContainer)
        {
            _solutionGraph = solutionGraph;
            _persistentStorageContainer = persistentStorageContainer;
        }

        private void CleanUpContext()
        {
            var nodeIds = _solutionGraph.Nodes.Select(n => n.Id);

            // This is the stored ids minus the current node ids. ToList materializes the result
            // before removal starts, so the lazy Except is not enumerating the storage while
            // entries are being removed from it.
            var toRemove = GetStorage().GetBusinessObjectIds().Except(nodeIds).ToList();

            foreach (var id in toRemove)
            {
                GetStorage().Remove(id, IsExpandedKey);
            }
        }

        public bool GetExpanded(IProjectNavigationObject navigationObject)
        {
            // No stored value means the node was never collapsed or has been expanded again, so
            // the default is expanded.
            if (!GetStorage().TryGetValue(navigationObject.Identifiable.Id, IsExpandedKey, out bool expanded))
            {
                return true;
            }

            return expanded;
        }

        public void SetExpanded(IProjectNavigationObject navigationObject, bool isExpanded)
        {
            if (isExpanded == false)
            {
                GetStorage().SetValue(navigationObject.Identifiable.Id, IsExpandedKey, false);
            }
            else
            {
                // Expanding deletes the entry instead of storing true, because absence already
                // reads as expanded.
                GetStorage().Remove(navigationObject.Identifiable.Id, IsExpandedKey);
            }

            CleanUpContext();
        }

        public void SetContainer(StructuredContextContainer container)
        {
        }

        private IPersistentStorage GetStorage() => _persistentStorageContainer.GetStorage(StorageGuid);
    }
}
