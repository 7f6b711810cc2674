/*
 * Reports copy, cut, move, paste and remove of project tree items. Copy and cut return object
 * sequences, and paste accepts a sequence of the same type as its states argument, together with
 * the target project.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Plugin;

    public interface IProjectTreeNotifier
    {
        IEnumerable<object> NotifyCopy(IEnumerable<IProjectTreeItem> items);
        IEnumerable<object> NotifyCut(IEnumerable<IProjectTreeItem> items);
        void NotifyMove(IEnumerable<IProjectTreeItem> items, Project source, Project target);
        void NotifyPaste(IEnumerable<IProjectTreeItem> items, Project group, IEnumerable<object> states);
        void NotifyRemove(IEnumerable<IProjectTreeItem> items);
    }
}
