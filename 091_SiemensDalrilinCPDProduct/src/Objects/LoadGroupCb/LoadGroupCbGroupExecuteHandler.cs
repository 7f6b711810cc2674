/*
 * Tree handler for LoadGroupCb groups that refuses every cut, paste and move before, after or
 * inside. Removal is allowed only when no selected item is such a group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    public class LoadGroupCbGroupExecuteHandler : IProjectTreeExecuteHandler
    {
        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return false;
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            // Items that are not groups are ignored, so an empty selection or one with only
            // devices returns true.
            return !items.OfType<IProjectTreeGroup>().Any(p => LoadGroupCbConfigGroupType.IsLoadGroupCbGroup(p.Group));
        }
    }
}
