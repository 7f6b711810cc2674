/*
 * Returns an identifiable's children in sorted order within a solution graph, and exposes the
 * navigation object factory and tree sort service alongside that method.
 */
namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.ProjectTree;

    public interface IProjectTreeSortChildrenService
    {
        INavigationObjectFactory NavigationObjectFactory { get; }

        IProjectTreeSortService ProjectTreeSortService { get; }

        IEnumerable<Identifiable> GetSortedChildren(ISolutionGraph solutionGraph, Identifiable identifiable);
    }
}
