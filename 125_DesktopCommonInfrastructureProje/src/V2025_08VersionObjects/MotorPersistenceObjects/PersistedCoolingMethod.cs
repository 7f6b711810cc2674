/*
 * Matches CoolingMethod member for member and value for value, with NotAvailable entries again at
 * base plus 100, up to OpenCircuitVentilationNotAvailable 105.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public enum PersistedCoolingMethod
{
    UNKNOWN = 0,
    ForceVentilated,
    SelfVentilated,
    WaterCooling,
    NaturalCooling,
    OpenCircuitVentilation,

    ForceVentilatedNotAvailable = 101,
    SelfVentilatedNotAvailable,
    WaterCoolingNotAvailable,
    NaturalCoolingNotAvailable,
    OpenCircuitVentilationNotAvailable,
}
