using System;
using Cyravex.Plugin;
using System.Linq;
using Shared.Common.Infrastructure.Commons;
using Shared.Base.GuidPool;

namespace Desktop.Common.Infrastructure.Commons
{
    /// <summary>
    /// Helper methods for working with the project tree in SIZER.
    /// </summary>
    public static class ProjectTreeHelper
    {
        /// <summary>
        /// Determines if the article is a sizer article.
        /// </summary>
        public static bool IsSizerArticle(IReadOnlyArticle article)
        {
            // Throws for a null article, unlike the portfolio checks, which return false for null.
            ArgumentNullException.ThrowIfNull(article, nameof(article));
            var articleParentDevice = article.GetDevice();
            // The first check is whether the article's own device is one of the sizer device
            // types.
            if (articleParentDevice != null && Guids4Plugin.SizerDeviceTypeIds.Any(d => d.ToString() == articleParentDevice.DeviceType.DeviceTypeId))
            {
                return true;
            }

            // If that fails, the parent container is checked by its type, by its group, and by the
            // device it belongs to.
            var articleParentContainer = article.GetParentContainer();
            if (articleParentContainer != null)
            {
                if (CommonNamesInTST.SizerContainerTypes.Any(d => d.ToString() == articleParentContainer.ContainerType)
                    || (articleParentContainer.GetGroup() is { } parentGroup && IsSizerExtensibleGroup(parentGroup))
                    || Guids4Plugin.SizerDeviceTypeIds.Any(d => d.ToString() == articleParentContainer.GetDevice()?.DeviceType.DeviceTypeId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given extensible group is a sizer group.
        /// </summary>
        public static bool IsSizerExtensibleGroup(IReadOnlyExtensibleGroup group)
        {
            ArgumentNullException.ThrowIfNull(group, nameof(group));
            // A group whose GroupTypeId is null is not a sizer group.
            return Equals(group.GetProperty("GroupTypeId"), Guids4Plugin.AxisGroupTypeId.ToString()) ||
                   Equals(group.GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString());
        }

        /// <summary>
        /// Determines whether the item is a SIZER device or group.
        /// </summary>
        public static bool IsSizerDeviceOrGroup(IProjectTreeItem item)
        {
            // Only devices and extensible groups are checked. Every other item, including null,
            // gives false.
            if (item is IProjectTreeDevice device)
            {
                return Guids4Plugin.SizerDeviceTypeIds.Any(d => d.ToString() == device.Device.DeviceType.DeviceTypeId);
            }

            if (item is IProjectTreeExtensibleGroup extensibleGroup)
            {
                // These are the same axis and load container ids that IsSizerExtensibleGroup
                // tests.
                return Equals(extensibleGroup.Group.GetProperty("GroupTypeId"), Guids4Plugin.AxisGroupTypeId.ToString()) ||
                       Equals(extensibleGroup.Group.GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString());
            }

            return false;
        }
    }
}
