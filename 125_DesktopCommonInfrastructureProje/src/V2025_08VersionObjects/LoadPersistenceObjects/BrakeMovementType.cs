/*
 * Implicit values are CriticalMovement 0, Movement 1 and SpecificValue 2.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public enum BrakeMovementType
{
    CriticalMovement, Movement, SpecificValue
}
