/*
 * Base project-tree permissions for a device: it refuses every move and leaves paste rules to each
 * subclass, which can use IsAxis to check whether a target group is an axis group.
 */
using System;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Converter.PlugIn.Types.Common
{
    public abstract class BaseDevicePermission : IDevicePermission
    {
        private readonly IReadOnlyDevice _device;

        #region ctor
        public BaseDevicePermission(IReadOnlyDevice device)
        {
            _device = device;
        }
        #endregion

        #region IDevicePermission Members

        /// <summary>
        /// All three move checks return false for any parent and target, so the device can never be
        /// reordered or dragged into another group.
        /// </summary>
        public bool CanMoveAfter(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return false;
        }

        public bool CanMoveBefore(IProjectTreeGroup newParent, IProjectTreeItem target)
        {
            return false;
        }

        public bool CanMoveInside(IProjectTreeGroup newParent)
        {
            return false;
        }

        public abstract bool CanPaste(IProjectTreeGroup newParent);

        /// <summary>
        /// A null parent yields a null property, so the result is false. The comparison is ordinal
        /// on the Guid's default hyphenated lowercase text, so the stored "GroupTypeId" must use
        /// that exact format.
        /// </summary>
        internal static bool IsAxis(IReadOnlyExtensibleGroup? newParent)
        {
            return string.Equals(Guids4Plugin.AxisGroupTypeId.ToString(), newParent?.GetProperty("GroupTypeId"));
        }
        #endregion
    }
}
