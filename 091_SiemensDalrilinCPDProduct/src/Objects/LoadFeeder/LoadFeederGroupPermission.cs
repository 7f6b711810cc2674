/*
 * Decides whether a load feeder group may be moved or pasted in the project tree. Both paths
 * require the target to be an infeed group under the assigned standard, and both allow staying
 * under the current parent. Otherwise a feeder inside a load group is refused, and a move is also
 * refused when its feeder configuration carries the hybrid starter article property.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder
{
    public class LoadFeederGroupPermission : IExtensibleGroupPermission
    {
        private readonly IReadOnlyExtensibleGroup m_Group;
        /// <summary>
        /// Standard is settable, so the checks use whatever standard is assigned when they are
        /// called.
        /// </summary>
        public IStandard Standard { get; set; }

        public LoadFeederGroupPermission(IStandard standard, IReadOnlyExtensibleGroup group)
        {
            this.Standard = standard;
            this.m_Group = group;
        }

        /// <summary>
        /// The target item is ignored for before and after moves; only the new parent decides.
        /// </summary>
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return IsMoveAllowed(newParent);
        }

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return IsMoveAllowed(newParent);
        }

        public bool CanMoveInside(IProjectTreeGroup newParent)
        {
            return IsMoveAllowed(newParent);
        }

        public bool CanPaste(IProjectTreeGroup newParent)
        {
            return IsPasteAllowed(newParent);
        }

        private bool IsMoveAllowed(IProjectTreeGroup newParent)
        {
            if (!this.Standard.IsInfeedGroup(newParent.Group))
            {
                return false;
            }

            // Try move load feeder into the same infeed group 
            // should not be blocked by any condition. 
            var currentParent = this.m_Group?.GetParent();
            if (currentParent?.Id == newParent.Group.Id)
            {
                return true;
            }

            // Unlike paste, a move also checks the feeder configuration.
            if (IsPartOfLoadGroup() || IsConnectedToET200SPStation())
            {
                return false;
            }

            return true;
        }

        private bool IsPasteAllowed(IProjectTreeGroup newParent)
        {
            if (!this.Standard.IsInfeedGroup(newParent.Group))
            {
                return false;
            }

            // Try paste a 'load feeder device/group' into the same infeeding group - should be allowed. (ENGEDIT-13406)
            var currentParent = this.m_Group?.GetParent();
            if (currentParent?.Id == newParent.Group.Id)
            {
                return true;
            }

            if (IsPartOfLoadGroup())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the direct parent is an extensible group of the load group type; a null
        /// group yields false.
        /// </summary>
        private bool IsPartOfLoadGroup()
        {
            return this.m_Group?.GetParent() is IReadOnlyExtensibleGroup extensibleGroup && GroupExtensions.IsThisGroupType(CpdGroupTypes.LoadGroup, extensibleGroup);
        }

        /// <summary>
        /// Only the first feeder configuration child is inspected, and any non-null value for the
        /// article property counts.
        /// </summary>
        private bool IsConnectedToET200SPStation()
        {
            var feedercCfgGroup = this.m_Group.GetChildrensOfType<FeederBase.FeederConfigExtensibleGroupType>().FirstOrDefault();
            return feedercCfgGroup?.GetProperty(CPD.Common.Constants.HybridStarterArticleId) is not null;
        }
    }
}
