/*
 * Pairs two consumers into bridge info whose twin bridge id lists x then y; the pair counts as
 * grouped only when at least one is in a consumer group and both group ids match.
 */
namespace Shared.DCLink.DomainModel.DcLink24V;

using System;

/// <summary>
///     Bridge info
/// </summary>
public record BridgeInfo(bool IsInGroup, TwinBridgeId BridgeId)
{
    /// <summary>
    ///     Create bridge info
    /// </summary>
    public static BridgeInfo Create(DcLink24VConsumer x, DcLink24VConsumer y)
    {
        ArgumentNullException.ThrowIfNull(x);
        ArgumentNullException.ThrowIfNull(y);

        if (!x.IsInConsumerGroup() && !y.IsInConsumerGroup())
        {
            return new BridgeInfo(false, new TwinBridgeId(x.Id, y.Id));
        }

        // Reached when at least one consumer is grouped; differing group ids fall through to an
        // ungrouped result.
        if (x.ConsumerGroupId == y.ConsumerGroupId)
        {
            return new BridgeInfo(true, new TwinBridgeId(x.Id, y.Id));
        }

        return new BridgeInfo(false, new TwinBridgeId(x.Id, y.Id));
    }
}
