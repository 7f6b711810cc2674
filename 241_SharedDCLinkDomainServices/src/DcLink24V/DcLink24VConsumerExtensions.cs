/*
 * Turns 24V DC-link consumers and consumer groups into result models: suitability, device details
 * and bridge placement. It also answers questions about group borders and terminal adapters.
 * `ToConsumerBridges` walks each row of consumers pairwise. It asks the private `CanBridgeBeHere`
 * rule set whether each neighbour pair may be bridged, and reports for each consumer the bridge on
 * its left and on its right.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.DcLink24V;

using Shared.DCLink.DomainModel.Enums;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Shared.DCLink.DomainServices.DcLink24V;

public static class DcLink24VConsumerExtensions
{
    /// <summary>
    /// The consumer counts as an Error only when `Consumption` is above 20. For example, 25 gives
    /// Error, while 20 or null gives Ok. A null consumption is reported as 0.
    /// </summary>
    public static DcLinkSuitability ToDcLinkSuitability(this DcLink24VConsumer item)
    {
        var validationResult = item switch
        {
            { } consumerItem
                when consumerItem.TypeInfo.TypeOfConstruction.IsChassis() &&
                     consumerItem.Consumption is > 20 => ValidationResult.Error,
            { } consumerItem
                when consumerItem.Consumption is > 20 => ValidationResult.Error,
            _ => ValidationResult.Ok
        };

        var dcLinkSuitability = new DcLinkSuitability
        {
            Name = item.Name,
            Id = item.ConsumerGroupId,
            CurrentConsumption = item.Consumption ?? 0,
            ValidationResult = validationResult,
            CsmDeviceName = item.Items
                .FirstOrDefault(x => x.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule)?.Name
        };
        return dcLinkSuitability;
    }

    public static DeviceDetails ToDeviceDetails(this DcLink24VConsumer consumer, int groupIndex)
    {
        return new DeviceDetails
        {
            DeviceName = consumer.Name,
            Consumption = consumer.Consumption ?? 0,
            SubConsumersWithConsumption = consumer.Items.Select(x => ( x.Name, x.OwnConsumption ?? 0 )),
            GroupIndex = groupIndex
        };
    }

    /// <summary>
    /// True for a non-jumper clearance or splitter, and for any consumer whose
    /// `TerminalAdapterPosition` is set. A null consumer gives false.
    /// </summary>
    public static bool IsGroupBorder(this DcLink24VConsumer? consumer)
    {
        return consumer is
            {
                TypeInfo:
                {
                    SubType: not ClearanceType.Jumper,
                    MainType: ArrangementItemType.Clearance or ArrangementItemType.Splitter
                }
            }
            or { TerminalAdapterPosition: not null };
    }

    /// <summary>
    /// Counts splitters and all clearances, jumpers included, unlike `IsGroupBorder`. For example,
    /// one splitter plus one jumper gives 2, so the result is true.
    /// </summary>
    public static bool HasMoreThanOneTerminalAdapter(this DcLink24VConsumer consumerGroup)
    {
        return consumerGroup.Items.Count(x => x.TypeInfo.MainType == ArrangementItemType.Splitter ||
                                              x.TypeInfo.MainType == ArrangementItemType.Clearance) > 1;
    }

    public static ValidationResult ValidateTerminalAdaptersCount(this IEnumerable<DcLink24VConsumer> consumerGroups)
    {
        // The seed Unknown is returned only for empty input. Once a group yields Error it
        // stays Error. Otherwise the result is Ok.
        return consumerGroups.Aggregate(ValidationResult.Unknown, (result, group) =>
                   result != ValidationResult.Error
                       ? group.HasMoreThanOneTerminalAdapter() ? ValidationResult.Error : ValidationResult.Ok
                       : result
               );
    }

    public static bool IsCsm(this DcLink24VConsumer? consumer)
    {
        // For a null consumer the null-conditional gives null, which never equals the enum value,
        // so the result is false.
        return consumer?.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule;
    }

    /// <summary>
    /// This is an iterator, so nothing runs until it is enumerated. `lastBridge` is reset for each
    /// inner array, so bridges never span two rows. Example row [A, B, C] where only A–B may be
    /// bridged: A yields (null, AB), B yields (AB, null), C yields (null, null).
    /// </summary>
    public static IEnumerable<ConsumerBridgeInfo> ToConsumerBridges(
        this ImmutableArray<ImmutableArray<DcLink24VConsumer>> consumers)
    {
        foreach (var consumerGroup in consumers)
        {
            // Appending null pairs the last consumer with nothing, so it never gets a right-hand
            // bridge.
            var bridges = consumerGroup.Zip(consumerGroup.Skip(1).Append(null),
                (current, next) => (Current: current, Next: next,
                    Bridge: CanBridgeBeHere(current, next) ? BridgeInfo.Create(current, next) : null));
            BridgeInfo? lastBridge = null;
            foreach (var bridge in bridges)
            {
                yield return new ConsumerBridgeInfo(bridge.Current.Id, lastBridge, bridge.Bridge);
                lastBridge = bridge.Bridge;
            }
        }
    }

    /// <summary>
    /// Any matching rule forbids the bridge, so the order of the checks does not change the result.
    /// The null check comes first so the later checks can dereference safely and `NotNullWhen`
    /// holds.
    /// </summary>
    private static bool CanBridgeBeHere([NotNullWhen(true)] DcLink24VConsumer? current,
        [NotNullWhen(true)] DcLink24VConsumer? next)
    {
        if (current == null || next == null)
            return false;
        if (current.TypeInfo.TypeOfConstruction.IsCombi() ||
            next.TypeInfo.TypeOfConstruction.IsCombi())
            return false;

        if (current.TypeInfo.TypeOfConstruction.IsChassis() ||
            next.TypeInfo.TypeOfConstruction.IsChassis())
            return false;

        if (current.TypeInfo.MainType is ArrangementItemType.ControlSupplyModule && next.TypeInfo.MainType is ArrangementItemType.ControlSupplyModule)
            return false;

        // Non-jumper clearances on either side block a bridge, but jumper clearances do not.
        if (current.TypeInfo is
            {
                MainType: ArrangementItemType.Clearance,
                SubType: not ClearanceType.Jumper
            })
            return false;

        if (next.TypeInfo is
            {
                MainType: ArrangementItemType.Clearance,
                SubType: not ClearanceType.Jumper
            })
            return false;

        if (current.TypeInfo.MainType is ArrangementItemType.Splitter ||
            next.TypeInfo.MainType is ArrangementItemType.Splitter)
            return false;
        // A terminal adapter blocks the bridge when it faces the shared boundary: the right side
        // of `current` or the left side of `next`.
        if (current.TerminalAdapterPosition is TerminalAdapterPosition.Right ||
            next.TerminalAdapterPosition is TerminalAdapterPosition.Left)
            return false;

        return true;
    }
}
