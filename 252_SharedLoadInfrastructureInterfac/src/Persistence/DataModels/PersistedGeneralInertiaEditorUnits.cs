using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

/// <summary>
/// Display unit for each value of PersistedGeneralInertiaData, one property per value. Each
/// defaults to the SI unit of its quantity: kilogram for both masses, meter for the four
/// dimensions, kilogram meter squared for own inertia.
/// </summary>
public sealed record PersistedGeneralInertiaEditorUnits
{
    /// <summary>
    /// Gets or sets the PersistedUnitId of the OwnInertia property.
    /// </summary>
    public PersistedUnitId OwnInertiaUnitId { get; init; } = PersistedUnitId.MomentOfInertia_kgxSqrMeter;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the Mass property.
    /// </summary>
    public PersistedUnitId MassUnitId { get; init; } = PersistedUnitId.Mass_kg;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the Outer Radius property.
    /// </summary>
    public PersistedUnitId OuterRadiusUnitId { get; init; } = PersistedUnitId.Length_m;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the Inner Radius property.
    /// </summary>
    public PersistedUnitId InnerRadiusUnitId { get; init; } = PersistedUnitId.Length_m;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the Length property.
    /// </summary>
    public PersistedUnitId LengthUnitId { get; init; } = PersistedUnitId.Length_m;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the Width property.
    /// </summary>
    public PersistedUnitId WidthUnitId { get; init; } = PersistedUnitId.Length_m;

    /// <summary>
    /// Gets or sets the PersistedUnitId of the missing mass property.
    /// </summary>
    public PersistedUnitId MassMissingUnitId { get; init; } = PersistedUnitId.Mass_kg;
}
