using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

/// <summary>
/// Persisted form of a load body's inertia inputs. Every value property starts as a new instance,
/// so the dimension properties are null only when explicitly set so. Geometry starts at the zero
/// value of its enum unless given.
/// </summary>
public sealed record PersistedGeneralInertiaData
{
    /// <summary>
    /// Gets or sets the mass value. This property cannot be null.
    /// </summary>
    public PersistedNullablePinnableDouble Mass { get; init; } = new();

    /// <summary>
    /// Gets or sets the own inertia value. This property cannot be null.
    /// </summary>
    public PersistedNullablePinnableDouble OwnInertia { get; init; } = new();

    /// <summary>
    /// Gets or sets the geometry type for persistence.
    /// </summary>
    public PersistedInertiaObjectType Geometry { get; init; }

    /// <summary>
    /// Gets or sets the outer radius value. Can be null if not applicable.
    /// </summary>
    public PersistedNullablePinnableDouble? OuterRadius { get; init; } = new();

    /// <summary>
    /// Gets or sets the inner radius value. Can be null if not applicable.
    /// </summary>
    public PersistedNullablePinnableDouble? InnerRadius { get; init; } = new();

    /// <summary>
    /// Gets or sets the length value. Can be null if not applicable.
    /// </summary>
    public PersistedNullablePinnableDouble? Length { get; init; } = new();

    /// <summary>
    /// Gets or sets the width value. Can be null if not applicable.
    /// </summary>
    public PersistedNullablePinnableDouble? Width { get; init; } = new();

    /// <summary>
    /// Gets or sets the value representing the mass of the missing shape. This will be a nan for all shape types
    /// except for rectangle with missing circle in the middle.
    /// </summary>
    public PersistedNullablePinnableDouble MassOfMissing { get; init; } = new();
}
