/*
 * Limits cutting and removing of control-electronics items in the project tree; cut follows the
 * remove rule.
 */
using System.Collections.Generic;
using Shared.Base.GuidPool;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.CE.PlugIn.Types.ControlElectronics
{
    public sealed class ControlElectronicsProjectTreeExecuteHandler : DefaultTreeExecuteHandler
    {
        public override bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return CanRemove(items);
        }

        public override bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            // When TryGetItem yields no item from the selection, removal is refused.
            if (!CommonProjectTreeHelpers.TryGetItem(items, out var item))
                return false;

            // && binds tighter than ||. An item that is not a control unit may always be removed.
            // A control unit may be removed only if it is not its parent's only child of that
            // device type and is not integrated.
            return !item.IsControlUnit() ||
                   !item.IsTheOnlyChildWithType(Guids4Plugin.ControlUnitDeviceTypeId.ToString()) &&
                   !item.IsIntegratedCu();
        }
    }
}
