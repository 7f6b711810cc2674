namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

/// <summary>
/// Legacy enum left for compatibility - use InertiaClass instead!
/// </summary>
public enum PersistedInertiaClass
{
    /// <summary>
    /// The same values as InertiaClass.
    /// </summary>
    Unknown,
    Any,

    HighDynamicLowInertia,
    Compact,
    HighInertia
}
