/*
 * Unknown 0 and Any 1 come before the three classes, which are numbered 2 to 4.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public enum InertiaClass
{
    Unknown,
    Any,

    HighDynamicLowInertia,
    Compact,
    HighInertia
}
