/*
 * Implicit values are RampUp 0, Constant 1, RampDown 2 and PauseTime 3.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public enum MovementType
{
    RampUp,
    Constant,
    RampDown,
    PauseTime
}
