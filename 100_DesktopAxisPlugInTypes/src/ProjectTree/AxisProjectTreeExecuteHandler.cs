/*
 * Project tree execute handler for an axis group. It allows moving items before or after the axis
 * whenever the axis sits in a regular group, and otherwise defers to the default handler.
 */
using System.Collections.Generic;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Types.ProjectTree
{
    public sealed class AxisProjectTreeExecuteHandler : DefaultTreeExecuteHandler
    {
        private readonly IReadOnlyExtensibleGroup _axis;

        public AxisProjectTreeExecuteHandler(IReadOnlyExtensibleGroup axis)
        {
            _axis = axis;
        }

        public override bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            // The item list is not inspected on this path, so any items may be moved next to an
            // axis that lives in a regular group.
            if (_axis.IsInRegularGroup())
            {
                return true;
            }

            return base.CanMoveAfter(items);
        }

        public override bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            if (_axis.IsInRegularGroup())
            {
                return true;
            }

            return base.CanMoveBefore(items);
        }
    }
}
