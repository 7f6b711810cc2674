using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    /// <summary>
    /// Governs drops onto the infeed group node itself. Before and after placement is always
    /// allowed, while move-inside and paste accept only load feeder groups.
    /// </summary>
    internal class InfeedGroupExecuteHandler : IProjectTreeExecuteHandler
    {
        private readonly IStandard m_Standard;

        public InfeedGroupExecuteHandler(IStandard standard)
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
            //because of this following condition where not any condition checked while move.
            return true;
        }

        public bool CanMoveBefore(IEnumerable<IProjectTreeItem> items)
        {
            //At projective tree move load feeder deep into load feeder group is also allowed,
            //because of this following condition where not any condition checked while move.
            return true;
        }

        public bool CanMoveInside(IEnumerable<IProjectTreeItem> items)
        {
            // All() returns true for an empty selection. One non-feeder item blocks the whole
            // drop.
            return items.All(this.IsItemAllowedToBeInserted);
        }

        public bool CanPaste(IEnumerable<IProjectTreeItem> items)
        {
            return items.All(this.IsItemAllowedToBeInserted);
        }

        public bool CanRemove(IEnumerable<IProjectTreeItem> items)
        {
            return true;
        }

        private bool IsItemAllowedToBeInserted(IProjectTreeItem item)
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
