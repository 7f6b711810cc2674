namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.MotorPersistenceObjects;

/// <summary>
/// To be removed when V 1.1 is supported
/// </summary>
public enum PersistedRatedSpeed
{
    /// <summary>
    /// Unknown is 0 and Any is 1, so Rpm750 is 2 and Rpm6000 is 8. The numbers are positions, not
    /// speeds.
    /// </summary>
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
