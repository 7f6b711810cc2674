/*
 * Answers project-tree edit queries for the children of a load group with fixed results: cut,
 * paste and every kind of move are refused, and removal is always allowed.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup
{
    public class LoadgroupGroupChildTreeExecuteHandler : IProjectTreeExecuteHandler
    {
        public LoadgroupGroupChildTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
        }

        /// <summary>
        /// Each query here ignores its items, so an empty or null sequence gets the same answer as
        /// any other.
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
            return true;
        }
    }
}
