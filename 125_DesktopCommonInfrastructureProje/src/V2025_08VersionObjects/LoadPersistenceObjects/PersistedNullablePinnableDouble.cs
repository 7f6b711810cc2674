namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Represents a snapshot of <see cref="Siemens.Sizer.Desktop.Common.Common.DomainModel.Commons.NullablePinnableDouble"/>
/// </summary>
public sealed record PersistedNullablePinnableDouble
{
    /// <summary>
    /// Represents the Value property from the DomainObject.
    /// </summary>
    public double? Value { get; init; }

    /// <summary>
    /// Represents the AttainedValue property from the DomainObject.
    /// </summary>
    public double? AttainedValue { get; init; }

    /// <summary>
    /// Represents the IsAttainedValueAccepted property from the DomainObject.
    /// </summary>
    public bool IsAttainedValueAccepted { get; init; }

    /// <summary>
    /// Represents the MinValue property from the DomainObject.
    /// </summary>
    public double? MinValue { get; init; } = double.MinValue;

    /// <summary>
    /// Represents the MaxValue property from the DomainObject.
    /// </summary>
    public double? MaxValue { get; init; } = double.MaxValue;

    /// <summary>
    /// Represents the IsEditable property from the DomainObject.
    /// </summary>
    public bool IsEditable { get; init; } = true;

    /// <summary>
    /// Represents the IsPinVisible property from the DomainObject.
    /// </summary>
    public bool IsPinVisible { get; init; }

    /// <summary>
    /// Represents the IsValid property from the DomainObject.
    /// </summary>
    public bool IsValid { get; init; } = true;

    /// <summary>
    /// Represents the IsEdited property from the DomainObject.
    /// </summary>
    public bool IsEdited { get; init; }

    /// <summary>
    /// Represent the Significance property from the DomainObject.
    /// </summary>
    public byte Significance { get; init; } = 3;

    /// <summary>
    /// Represent the Description property from the DomainObject.
    /// </summary>
    public string? Description { get; init; }

    /// <summary>
    /// Represent the ValidationProperty property from the DomainObject.
    /// </summary>
    public PersistedCalculationValidationProperty ValidationProperty { get; init; } = new();
}
