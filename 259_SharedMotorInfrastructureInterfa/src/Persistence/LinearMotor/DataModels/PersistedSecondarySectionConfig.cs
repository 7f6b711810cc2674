namespace Shared.Motor.Infrastructure.Interfaces.Persistence.LinearMotor.DataModels
{
    /// <summary>
    /// Represents the secondary section configuration type persisted in the SizerMotor.
    /// </summary>
    public enum PersistedSecondarySectionConfig
    {
        /// <summary>
        /// Standard secondary section configuration.
        /// </summary>
        Standard = 0,

        /// <summary>
        /// Standard secondary section configuration with extension.
        /// </summary>
        StandardWithExtension = 1
    }
}
