using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Motor.PlugIn.Types.Alien
{
    using Cyravex.Plugin;

    /// <summary>
    /// The SIZER device specific device permissions.
    /// </summary>
    /// <seealso cref="IDevicePermission"/>
    public class AlienMotorDevicePermission : IDevicePermission, IIdentifiablePermission
    {
        private readonly IReadOnlyDevice _device;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlienMotorDevicePermission"/> class.
        /// </summary>
        /// <param name="device">The device for which permission check shall be done.</param>
        public AlienMotorDevicePermission(IReadOnlyDevice device)
        {
            this._device = device;
        }

        /// <inheritdoc cref="IDevicePermission.CanMoveAfter"/>
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            // Moving within the project tree is never allowed for this device type, whatever the
            // target.
            return false;
        }

        /// <inheritdoc cref="IDevicePermission.CanMoveBefore"/>
        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return false;
        }

        /// <inheritdoc cref="IDevicePermission.CanMoveInside"/>
        public bool CanMoveInside(IProjectTreeGroup newParent)
        {
            return false;
        }

        /// <inheritdoc cref="IDevicePermission.CanPaste"/>
        public bool CanPaste(IProjectTreeGroup newParent)
        {
            // Pasting is allowed only into a group that is itself an alien motor group. If the
            // group does not implement IReadOnlyExtensibleGroup, the cast yields null, which is
            // passed on to the check.
            if (!PortfolioSelectionConsequences.IsAlienMotor(newParent.Group as IReadOnlyExtensibleGroup))
            {
                return false;
            }
            return true;
        }
    }
}
