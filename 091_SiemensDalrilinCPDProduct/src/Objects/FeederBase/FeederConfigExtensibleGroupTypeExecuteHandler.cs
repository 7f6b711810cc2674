/*
 * Project tree handler that refuses cut, move before, move after, move inside, paste and remove
 * for any selection, so feeder groups and their children cannot be rearranged or deleted from the
 * tree.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase
{
    public class FeederConfigExtensibleGroupTypeExecuteHandler : IProjectTreeExecuteHandler
    {
        /// <summary>
        /// Every method ignores its items argument, so the answer is false even for an empty
        /// selection.
        /// </summary>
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
            return false;
        }
    }
}
