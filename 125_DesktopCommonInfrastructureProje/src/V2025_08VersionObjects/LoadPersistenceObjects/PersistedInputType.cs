namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// To be removed when V 1.1 supported
/// </summary>
public enum PersistedInputType
{
    /// <summary>
    /// The same values as InputType.
    /// </summary>
    Power, Torque
}
