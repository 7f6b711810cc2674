/*
 * Allows a project-tree cut only when TryGetItem yields an item that is a line module, an axis, a
 * gantry group or passes IsMainSubGroup; any other selection cannot be cut.
 */
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using System.Collections.Generic;
using Desktop.Common.PlugIn.Types.Extensions;

namespace Desktop.DCLink.PlugIn.Types
{
    public sealed class DcLinkProjectTreeExecuteHandler : DefaultTreeExecuteHandler
    {
        public override bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            if (!items.TryGetItem(out IProjectTreeItem item))
            {
                return false;
            }

            return item.IsLineModule() || item.IsAxis() || item.IsGantryGroup() || item.IsMainSubGroup();
        }
    }
}
