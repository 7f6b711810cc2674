/*
 * Tree execute handler for the items inside a load feeder group that refuses every operation: each
 * of its six checks returns false whatever the items, and the constructor ignores its arguments.
 * Through this handler, children permit no cut, move, paste or remove.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public class LoadFeederGroupChildTreeExecuteHandler : IProjectTreeExecuteHandler
    {
        public LoadFeederGroupChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
        }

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
