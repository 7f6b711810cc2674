using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Common.PlugIn.Types.ProjectTree;

/// <summary>
/// Some helpers for <see cref="ExtensibleGroupTypeBase"/>
/// </summary>
[ExcludeFromCodeCoverage]
// The old project tree implementation is not used anymore. It has been replaced by the complicated sub trees.
// Since it behaves complicated in selected cases, the code coverage is excluded.
public static class CommonProjectTreeHelpers
{
    /// <summary>
    /// Helper method to get a device of type <paramref name="deviceTypeId"/> within <paramref name="axisId"/>
    /// </summary>
    /// <param name="graphAccessor">The current solution graph</param>
    /// <param name="axisId">The axis id, containing the searched for device</param>
    /// <param name="deviceTypeId">The deviceTypeId of the searched for device</param>
    /// <returns>The found device, or null if either there is no axis, or <paramref name="deviceTypeId"/> in the given axis</returns>
    public static IReadOnlyDevice? GetDeviceOfTypeInAxis(this IReadOnlyGraph graphAccessor, string? axisId, Guid deviceTypeId)
    {
        ArgumentNullException.ThrowIfNull(graphAccessor);
        if (string.IsNullOrEmpty(axisId))
            return null;
        // GetGroup is called without a null check on its result, so the caller must pass an id of
        // an existing group; an empty or null id already returned null above.
        IReadOnlyGroup axis = graphAccessor.GetGroup(axisId);
        IReadOnlyDevice? foundDevice = null;
        foreach (IReadOnlyDevice device in axis.GetDevices())
        {
            // Device type ids are stored as strings, so the Guid is compared through its ToString
            // form; this is an ordinal, case-sensitive match against the default "D" format.
            if (device.DeviceType.DeviceTypeId.Equals(deviceTypeId.ToString()))
            {
                foundDevice = device;
                // Only the first matching device is returned; further devices of the same type in
                // the axis are ignored.
                break;
            }
        }

        return foundDevice;
    }

    /// <summary>
    /// Helper method to get a device of type <paramref name="deviceTypeId"/> within <paramref name="axis"/>
    /// </summary>
    /// <param name="axis">The axis, containing the searched for device</param>
    /// <param name="deviceTypeId">The deviceTypeId of the searched for device</param>
    /// <returns>The found device, or null if deviceTypeId in the given axis</returns>
    public static IReadOnlyDevice? GetDeviceOfTypeInAxis(this IReadOnlyExtensibleGroup? axis, Guid deviceTypeId)
    {
        // Unlike the overload taking an id, a missing axis is tolerated here and simply yields no
        // device.
        if (axis is null)
            return null;

        IReadOnlyDevice? foundDevice = null;
        foreach (IReadOnlyDevice device in axis.GetDevices())
        {
            // Same string comparison of the type id as the overload above, so both overloads find
            // the same device for the same axis.
            if (device.DeviceType.DeviceTypeId.Equals(deviceTypeId.ToString()))
            {
                foundDevice = device;
                break;
            }
        }

        return foundDevice;
    }

    /// <summary>
    /// Helper method to check if the items are not empty and to get the first item.
    /// </summary>
    /// <param name="items">The project tree items.</param>
    /// <param name="first">The first item.</param>
    /// <returns><c>false</c> if the <paramref name="items"/> are null or empty.</returns>
    public static bool TryGetItem(this IEnumerable<IProjectTreeItem>? items, out IProjectTreeItem? first)
    {
        // Only the first item is inspected; a null collection and an empty one both give a null
        // item and a false result.
        first = items?.FirstOrDefault();
        return first is not null;
    }

    /// <summary>
    /// Helper method to check if the items are not empty and the version of the first item fits the current version.
    /// </summary>
    /// <param name="items">The project tree items.</param>
    /// <param name="first">The first item.</param>
    /// <returns><c>false</c> if the <paramref name="items"/> are null or empty, or the first item does not fit the current version.</returns>
    public static bool TryGetSizerItem(IEnumerable<IProjectTreeItem>? items, out IProjectTreeItem? first)
    {
        first = items?.FirstOrDefault();
        // The version check runs only on the first item, so a mixed selection is judged by
        // whichever item comes first.
        return first is not null && SizerVersionHelper.ItemVersionFitsCurrentVersion(first);
    }

    /// <summary>
    /// Helper method to check if the items are not empty and the version of the first item fits the current version.
    /// </summary>
    /// <param name="items">The project tree items.</param>
    /// <returns><c>false</c> if the <paramref name="items"/> are null or empty, or the first item does not fit the current version.</returns>
    public static bool IsSizerItem(IEnumerable<IProjectTreeItem>? items)
    {
        return TryGetSizerItem(items, out _);
    }


    /// <summary>
    /// Helper method to check if the pasted into node is the same group as the clipped one.
    /// </summary>
    /// <param name="treeGroup">The currently selected project tree group.</param>
    /// <param name="group">The paste target group.</param>
    /// <returns><c>true</c> if the groups are the same.</returns>
    public static bool IsSameGroup(this IProjectTreeGroup? treeGroup, IReadOnlyGroup? group)
    {
        // Two nulls compare equal here, so a tree group without a group and a null target count as
        // the same group.
        return treeGroup?.Group?.Id == group?.Id;
    }
}
