/*
 * Stored planetary gearbox category; Any is 0 and the default value.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedGearboxPlanetaryCategory
{
    Any,
    Eco,
    Precision,
    BalancedLine
}
