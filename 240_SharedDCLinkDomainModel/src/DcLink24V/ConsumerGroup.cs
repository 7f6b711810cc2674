namespace Shared.DCLink.DomainModel.DcLink24V;

using System.Collections.Immutable;

/// <summary>
///     Consumer group
/// </summary>
public sealed record ConsumerGroup(
    string ArticleContainerId,
    ImmutableArray<string> ConsumerIds);
