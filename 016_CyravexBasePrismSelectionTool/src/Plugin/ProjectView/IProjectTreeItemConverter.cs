/*
 * Converts between business identifiables, plugin navigation objects and project tree items. Which
 * overload runs is chosen by the argument's static type at compile time; the enumerable overload
 * converts navigation objects in bulk.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.ProjectTree;
    using Cyravex.Plugin;

    public interface IProjectTreeItemConverter
    {
        IProjectTreeItem Convert(Identifiable identifiable);
        IProjectTreeItem Convert(IProjectNavigationObject navigationObject);
        IProjectNavigationObject Convert(IProjectTreeItem item);

        IEnumerable<IProjectTreeItem> Convert(IEnumerable<IProjectNavigationObject> navigationObjects);
    }
}
