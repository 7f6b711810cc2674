/*
 * Finds the 24 V consumer group that holds a given consumer by matching its id against each
 * group's control units, terminal modules, Smcs and DriveCliqHubs.
 */
using Shared.CE.DomainModel.ControlElectronics24V;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V;

public static class Ce24VConsumerGroupExtensions
{
    public static ConsumerGroupForCe24V? GetConsumerGroupByConsumer(
        this IEnumerable<ConsumerGroupForCe24V> consumerGroups, string consumerId)
    {
        ArgumentNullException.ThrowIfNull(consumerGroups);
        ArgumentException.ThrowIfNullOrEmpty(consumerId);

        // Returns the first matching group in enumeration order, or null when no group holds the
        // id; ids match by exact ordinal string equality.
        return consumerGroups.FirstOrDefault(g => g.ControlUnits.Any(cu => cu.Id == consumerId)
                                               || g.TerminalModules.Any(tm => tm.Id == consumerId)
                                               || g.Smcs.Any(smc => smc.Id == consumerId)
                                               || g.DriveCliqHubs.Any(hub => hub.Id == consumerId));
    }
}
