namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>
    /// To be removed when V 1.1 supported
    /// </summary>
    public enum PersistedCharacteristicType
    {
        /// <summary>
        /// The first four values match CharacteristicType; OnlyLoadPoints (4) has no counterpart
        /// there.
        /// </summary>
        LinearTorque,
        SquareTorque,
        ConstantTorque,
        ConstantPower,
        OnlyLoadPoints
    }
}
