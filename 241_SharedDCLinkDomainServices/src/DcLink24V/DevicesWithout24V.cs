/*
 * Lists names of devices that get no 24V supply. There are two sources. The first is arrangement
 * items, other than control supply modules, whose Id appears in no group's members. The second is
 * members of groups with no item of Unknown construction, leaving out chassis and items with a
 * known combi slot type. Both sources are concatenated lazily.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using System.Collections.Immutable;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainServices.DcLink24V;

public static class DevicesWithout24V
{
    public static IEnumerable<string> GetDeviceNames(ImmutableArray<DcLink24VConsumer> consumerGroups,
        ImmutableArray<ArrangementItem> arrangementItems)
    {
        var consumers = consumerGroups.SelectMany(x => x.Items);
        return GetDeviceNamesWithoutConsumerGroup(arrangementItems, consumers)
            .Concat(GetDeviceNamesFromGroupsWithoutTerminalAdapter(consumerGroups));
    }

    private static IEnumerable<string> GetDeviceNamesWithoutConsumerGroup(ImmutableArray<ArrangementItem> arrangementItems,
        IEnumerable<DcLink24VConsumer> consumers)
    {
        // The id set is filled as soon as the method is called, while the filtering below stays
        // deferred.
        var consumerIds = new HashSet<string>();
        foreach (var id in consumers.Select(x => x.Id))
        {
            consumerIds.Add(id);
        }

        return arrangementItems
            .Where(d => d.TypeInfo.MainType != ArrangementItemType.ControlSupplyModule && !consumerIds.Contains(d.Id))
            .Select(d => d.Name);
    }

    private static IEnumerable<string> GetDeviceNamesFromGroupsWithoutTerminalAdapter(
        ImmutableArray<DcLink24VConsumer> consumerGroups)
    {
        // A member is kept only when it is not a chassis and its `CombiSlotType` is `UNKNOWN`.
        return consumerGroups.Where(x => !x.ContainsDeviceWhichCanHaveTerminalAdapter()).SelectMany(x => x.Items).Where(
                x =>
                    x.TypeInfo.TypeOfConstruction != TypeOfConstruction.Chassis &&
                    x.CombiSlotType == CombiSlotType.UNKNOWN)
            .Select(x => x.Name);
    }

    /// <summary>
    /// True when any member's construction type is Unknown. A null or empty group gives false.
    /// </summary>
    internal static bool ContainsDeviceWhichCanHaveTerminalAdapter(this DcLink24VConsumer? consumerGroup)
    {
        return consumerGroup?.Items.Any(x => x.TypeInfo.TypeOfConstruction is TypeOfConstruction.Unknown
            or TypeOfConstruction.Unknown or TypeOfConstruction.Unknown
            or TypeOfConstruction.Unknown or TypeOfConstruction.Unknown) ?? false;
    }
}
