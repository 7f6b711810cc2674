/*
 * UNKNOWN is 0, and each NotAvailable member is its base member plus 100; for example,
 * WaterCooling is 3 and WaterCoolingNotAvailable is 103.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public enum CoolingMethod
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
