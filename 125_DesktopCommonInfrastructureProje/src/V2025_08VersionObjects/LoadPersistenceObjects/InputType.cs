/*
 * Two members with implicit values, Power 0 and Torque 1.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public enum InputType
{
    Power, Torque
}
