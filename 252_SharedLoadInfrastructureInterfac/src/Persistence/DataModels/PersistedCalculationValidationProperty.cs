namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

/// <summary>
/// Data model for a pair of static values that are dependent on a variable property, e.g. the min and max values.
/// </summary>
public sealed record PersistedCalculationValidationProperty
{
    /// <summary>
    /// Min static value.
    /// </summary>
    public double MinValue { get; init; }

    /// <summary>
    /// Max static value.
    /// </summary>
    public double MaxValue { get; init; }
}
