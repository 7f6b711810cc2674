/*
 * Unknown is 0, MotorMounted 1 and WallMounted 2.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

public enum InverterMounting
{
    Unknown,

    MotorMounted,
    WallMounted
}
