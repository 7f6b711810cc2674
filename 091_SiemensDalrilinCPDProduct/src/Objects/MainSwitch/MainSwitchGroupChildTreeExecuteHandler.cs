/*
 * Tree execute handler for the items inside a main switch group: cut, move and paste are all
 * refused, and only removal is allowed.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchGroupChildTreeExecuteHandler : IProjectTreeExecuteHandler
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

        /// <summary>
        /// Returns true for any selection, an empty one included.
        /// </summary>
        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }
    }
}
