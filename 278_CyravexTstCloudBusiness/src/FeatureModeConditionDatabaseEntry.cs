/*
 * Sealed record linking a feature Guid to a mode Guid, carrying optional display name, condition
 * text held as JSON, and a settable integer version.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business;

[DataContract]
public sealed record FeatureModeConditionDatabaseEntry
{
    public required Guid ForFeatureId { get; init; }

    public required Guid FeatureModeId { get; init; }

    public string? DisplayName { get; set; }

    public string? ConditionsAsJson { get; set; }

    public int Version { get; set; }
}
