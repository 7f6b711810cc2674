/*
 * Stores the persisted state of an optional double with an attained value, bounds, edit and pin
 * flags, validity and a validation property; members left unset take the defaults below.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

public sealed record PersistedNullablePinnableDouble
{
    public double? Value { get; init; }

    public double? AttainedValue { get; init; }

    public bool IsAttainedValueAccepted { get; init; }

    /// <summary>
    /// Unless set, the bounds span the full finite double range.
    /// </summary>
    public double? MinValue { get; init; } = double.MinValue;

    public double? MaxValue { get; init; } = double.MaxValue;

    public bool IsEditable { get; init; } = true;

    public bool IsPinVisible { get; init; }

    public bool IsValid { get; init; } = true;

    public bool IsEdited { get; init; }

    public byte Significance { get; init; } = 3;

    public string? Description { get; init; }

    /// <summary>
    /// Each new record gets its own default validation property instance unless one is supplied.
    /// </summary>
    public PersistedCalculationValidationProperty ValidationProperty { get; init; } = new PersistedCalculationValidationProperty();
}
