/*
 * Implicit values are None 0, TorqueOff 1, Holding 2 and Motoring 3.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public enum PauseType
{
    None, TorqueOff, Holding, Motoring
}
