/*
 * Returns a project-tree item's children in sorted order. It wraps the item in a navigation
 * object, asks the tree sort service for its sorted children, and unwraps each result back to its
 * Identifiable.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    public class ProjectTreeSortChildrenService : IProjectTreeSortChildrenService
    {
        public ProjectTreeSortChildrenService(
            INavigationObjectFactory navigationObjectFactory,
            IProjectTreeSortService projectTreeSortService)
        {
            NavigationObjectFactory = navigationObjectFactory;
            ProjectTreeSortService = projectTreeSortService;
        }

        public INavigationObjectFactory NavigationObjectFactory { get; }

        public IProjectTreeSortService ProjectTreeSortService { get; }

        public IEnumerable<Identifiable> GetSortedChildren(ISolutionGraph solutionGraph, Identifiable identifiable)
        {
            // The sort service takes a navigation object rather than an Identifiable, so the item
            // is converted first.
            var currentNavigationObj = NavigationObjectFactory.Create(identifiable);

            // The Select projection is deferred and runs only when the caller enumerates the
            // result.
            return ProjectTreeSortService.GetSortedChildren(solutionGraph, currentNavigationObj)
                .Select(sc => sc.Identifiable);
        }
    }
}
