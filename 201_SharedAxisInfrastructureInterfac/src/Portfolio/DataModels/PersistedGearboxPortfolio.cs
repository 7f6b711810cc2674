/*
 * Stores persisted gearbox settings as an immutable record. It holds two enable flags plus the
 * coupling, category, output direction and planetary category, all of which must be set at
 * initialisation.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public sealed record PersistedGearboxPortfolio
{
    public required bool IsEnabled { get; init; }
    public required bool IsPlanetaryEnabled { get; init; }
    public required PersistedGearboxCoupling Coupling { get; init; }
    public required PersistedGearboxCategory GearboxCategory { get; init; }
    public required PersistedGearboxOutputDirection GearboxOutputDirection { get; init; }
    public required PersistedGearboxPlanetaryCategory GearboxPlanetaryCategory { get; init; }
}
