/*
 * Immutable record holding the persisted values for one named object: placement angle and radius,
 * inertia inputs and totals, and geometry dimensions. Each numeric field gets its own fresh
 * PersistedNullablePinnableDouble, so an instance built without them still has non-null values.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

public sealed record PersistedObjectData
{
    public string Name { get; init; } = string.Empty;

    public PersistedNullablePinnableDouble Angle { get; init; } = new();
    public PersistedNullablePinnableDouble Radius { get; init; } = new();
    /// <summary>
    /// No initializer, so an instance created without it holds its type's default value; Geometry
    /// below behaves the same way.
    /// </summary>
    public PersistedInertiaCalculationMethod CalculationMethod { get; init; }
    public PersistedNullablePinnableDouble Mass { get; init; } = new();
    public PersistedNullablePinnableDouble OwnInertia { get; init; } = new();
    public PersistedNullablePinnableDouble ParalellInertia { get; init; } = new();
    /// <summary>
    /// Only SumInertia, Height and Density start with IsEditable set to false; the other pinnable
    /// values keep that type's own default.
    /// </summary>
    public PersistedNullablePinnableDouble SumInertia { get; init; } = new() { IsEditable = false };

    public PersistedObjectType Geometry { get; init; }
    public PersistedNullablePinnableDouble OuterRadius { get; init; } = new();
    public PersistedNullablePinnableDouble InnerRadius { get; init; } = new();
    public PersistedNullablePinnableDouble Length { get; init; } = new();
    public PersistedNullablePinnableDouble Width { get; init; } = new();
    public PersistedNullablePinnableDouble Height { get; init; } = new() { IsEditable = false };
    public PersistedNullablePinnableDouble MassOfMissing { get; init; } = new();
    public PersistedNullablePinnableDouble Density { get; init; } = new() { IsEditable = false };
}
