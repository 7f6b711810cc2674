/*
 * Numeric values are positions, not speeds: Rpm750 is 2 and Rpm6000 is 8.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public enum RatedSpeed
{
    Unknown,
    Any,

    Rpm750,
    Rpm1000,
    Rpm1500,
    Rpm2000,
    Rpm3000,
    Rpm4500,
    Rpm6000
}
