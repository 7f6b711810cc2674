/*
 * Detects changes to properties whose names start with "Equipment", either as a yes/no answer for
 * a whole change set or as a sorted set of the affected device or group Ids.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration
{
    public static class EquipmentIdentifierChangeHelper
    {
        public static bool IsEquipmentIdentifierChange(GraphChangeSet changes) =>
            changes.DeviceChanges.Any(x => x.PropertyName.StartsWith("Equipment")) ||
            changes.GroupChanges.Any(x => x.PropertyName.StartsWith("Equipment"));

        /// <summary>
        /// Ids are deduplicated and ordered, so a device with several matching property changes
        /// appears once.
        /// </summary>
        public static SortedSet<string> IsEquipmentIdentifierChange(IReadOnlyList<DeviceChange> changes) =>
            new SortedSet<string>(changes.Where(x => x.PropertyName.StartsWith("Equipment")).Select(x => x.Device.Id)
                                         .ToHashSet());

        /// <summary>
        /// Only groups that are IReadOnlyExtensibleGroup and have the given type are considered.
        /// </summary>
        public static SortedSet<string> IsEquipmentIdentifierChange(ExtensibleGroupType groupTypeId,
                                                                    IReadOnlyList<GroupChange> changes) =>
            new SortedSet<string>(changes.Where(x => x.Group is IReadOnlyExtensibleGroup g && g.Type == groupTypeId &&
                                                     x.PropertyName.StartsWith("Equipment")).Select(x => x.Group.Id)
                                         .ToHashSet());
    }
}
