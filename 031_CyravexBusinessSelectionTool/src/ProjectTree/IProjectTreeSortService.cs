/*
 * Declares tree ordering: whether a project is sorted automatically, the ordered children of a
 * node within a graph, and moving an object before, after or inside a target, with separate source
 * and target graphs.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectTreeSortService
    {
        bool IsAutomaticallySorted(IProjectNavigationProject project);

        IEnumerable<IProjectNavigationObject> GetSortedChildren(ISolutionGraph graph, IProjectNavigationObject navigationObject);

        void Move(ISolutionGraph targetGraph, IProjectNavigationObject objectToMove, IProjectNavigationObject target, MoveLocation location, ISolutionGraph sourceGraph);
    }
}
