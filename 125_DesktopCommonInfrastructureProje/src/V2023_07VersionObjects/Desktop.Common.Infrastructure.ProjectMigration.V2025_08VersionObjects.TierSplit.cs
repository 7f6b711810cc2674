using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;

/// <summary>
/// Describes a cut in the wiring tier at a distinct position.
/// </summary>
public sealed record TierSplit
{
    /// <summary>
    /// The DC-LINK the split belongs to.
    /// </summary>
    public string DcLinkId {get;init;} = String.Empty;

    public string ItemId { get; set; } = String.Empty;

    /// <summary>
    /// Newtonsoft.Json writes a value tuple as Item1/Item2, because the names startIndex and length
    /// exist only at compile time.
    /// </summary>
    public (int startIndex, int length) Position { get; init; }
}
