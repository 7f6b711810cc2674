/*
 * Sealed record pairing an init-only Guid identifier with an optional, settable display name.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business;

[DataContract]
public sealed record FeatureFlagDatabaseEntry
{
    public required Guid Id { get; init; }

    public string? DisplayName { get; set; }
}
