/*
 * Immutable record of how many reinforced bridge packs are present and how many are needed,
 * together with a validation result.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record ReinforcedBridgesState : ICloneable<ReinforcedBridgesState>
{
    public int ActualPackCount
    {
        get; init;
    }

    public int NeededPackCount
    {
        get; init;
    }

    public ValidationResult ValidationResult
    {
        get; init;
    }

    public ReinforcedBridgesState()
    {
        ValidationResult = ValidationResult.Ok;
    }

    /// <summary>
    /// This is the record's copy constructor, which the with expression in Clone calls; a null
    /// source yields zero counts and Ok.
    /// </summary>
    public ReinforcedBridgesState(ReinforcedBridgesState? other)
    {
        ActualPackCount = other?.ActualPackCount ?? 0;
        NeededPackCount = other?.NeededPackCount ?? 0;
        ValidationResult = other?.ValidationResult ?? ValidationResult.Ok;
    }

    /// <summary>
    /// Reachable only through the interface.
    /// </summary>
    ReinforcedBridgesState ICloneable<ReinforcedBridgesState>.Clone() => this with { };
}
