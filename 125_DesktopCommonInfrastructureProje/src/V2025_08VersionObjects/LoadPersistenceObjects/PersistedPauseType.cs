namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>
    /// To be removed when V 1.1 supported
    /// </summary>
    public enum PersistedPauseType
    {
        /// <summary>
        /// The same values as PauseType.
        /// </summary>
        None, TorqueOff, Holding, Motoring
    }
}
