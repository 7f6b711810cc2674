using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    /// <summary>
    /// Governs drops next to a child of an infeed group. Only before and after placements are
    /// restricted; cut, paste, remove and move-inside always pass.
    /// </summary>
    internal class InfeedGroupChildTreeExecuteHandler : IProjectTreeExecuteHandler
    {
        private readonly IStandard m_Standard;

        public InfeedGroupChildTreeExecuteHandler(IStandard standard, IProjectTreeItem innerItem)
        {
            this.m_Standard = standard;
        }

        public bool CanCut(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        public bool CanMoveAfter(IEnumerable<IProjectTreeItem> items)
        {
            //At projective tree move load feeder deep into load feeder group is also allowed,
            //because of this following condition.
            return items.All(this.IsItemAllowedToBeMovedAndInsertedInInfeedGroup);
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            //At projective tree move load feeder deep into load feeder group is also allowed,
            //because of this following condition.
            return items.All(this.IsItemAllowedToBeMovedAndInsertedInInfeedGroup);
        }

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        /// <summary>
        /// Anything that is not an extensible group, such as a device or a command, is rejected.
        /// </summary>
        private bool IsItemAllowedToBeMovedAndInsertedInInfeedGroup(IProjectTreeItem item)
        {
            if (item is IProjectTreeExtensibleGroup extensibleGroup
                && this.m_Standard.IsLoadFeederGroup(extensibleGroup.ExtensibleGroup))
            {
                return true;
            }

            return false;
        }
    }
}
