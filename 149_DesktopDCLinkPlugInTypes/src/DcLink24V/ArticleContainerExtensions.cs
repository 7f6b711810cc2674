using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

/// <summary>
/// Extensions for article containers that are of the type DC link 24V.
/// </summary>
internal static class ArticleContainerExtensions
{
    /// <summary>
    /// Returns the dc link of the consumer group.
    /// </summary>
    /// <param name="consumerGroup">The correlating consumer group.</param>
    /// <param name="dcLink24VConsumerGroup">Delegate to get the dc link for a dc link 24V consumer group.</param>
    /// <param name="csmConsumerGroup">Delegate to get the dc link for a csm 24V consumer group.</param>
    /// <returns>The dc link or null if the group is not a 24V group.</returns>
    /// <exception cref="ArgumentNullException">If <c>consumerGroup</c> is null.</exception>
    /// <exception cref="InvalidOperationException">If the returned group is not an extensible group.</exception>
    [return: MaybeNull]
    public static IReadOnlyExtensibleGroup GetDcLinkFromConsumerGroup(this IReadOnlyArticleContainer consumerGroup, GetDcLink dcLink24VConsumerGroup, GetDcLink csmConsumerGroup)
    {
        // Only the two known 24V container types resolve to a group; any other type returns null
        // instead of throwing.
        ArgumentNullException.ThrowIfNull(consumerGroup, nameof(consumerGroup));

        IReadOnlyGroup? consumerGroupGroup = consumerGroup.ContainerType switch
        {
            "DcLink24VConsumerGroup" => dcLink24VConsumerGroup(consumerGroup),
            "Csm24VConsumerGroup" => csmConsumerGroup(consumerGroup),
            _ => null,
        };

        if (consumerGroupGroup == null)
        {
            return null;
        }

        // A resolved group that is not extensible, or not a DC link, is treated as an inconsistent
        // graph and throws.
        if (consumerGroupGroup is not IReadOnlyExtensibleGroup consumerGroupDcLink)
        {
            throw new InvalidOperationException($"The returned group({consumerGroupGroup.GetName()}) is not an extensible group. Consumer group id: {consumerGroup.Id}");
        }

        if (!consumerGroupDcLink.IsDcLink())
        {
            throw new InvalidOperationException("The returned group is not a DC link.");
        }

        return consumerGroupDcLink;
    }

    /// <summary>
    /// A delegate that returns the dc link of a consumer group.
    /// </summary>
    /// <param name="consumerGroup">The consumer group that should be evaluated.</param>
    /// <returns>The dc link or null.</returns>
    public delegate IReadOnlyGroup GetDcLink(IReadOnlyArticleContainer consumerGroup);
}
