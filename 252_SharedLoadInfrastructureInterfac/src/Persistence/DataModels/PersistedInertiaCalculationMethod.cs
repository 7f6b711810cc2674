/*
 * Inertia comes from either mass or density; ByMass is the default.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedInertiaCalculationMethod
    {
        ByMass,
        ByDensity
    }
}
