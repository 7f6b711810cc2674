using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.PlugIn.Types
{
    /// <summary>
    /// Persists edited configurations of a device. Initialize is expected to run before any save,
    /// and Deinitialize once the device is no longer in use.
    /// </summary>
    public interface IConfigurationUpdater
    {
        /// <summary>
        /// Saves the changed configuration for the Drive train
        /// </summary>
        /// <param name="motorConfiguration">The complete configuration.</param>
        /// <param name="gearboxConfiguration">The complete configuration.</param>
        /// <param name="numberOfMotors">The number of motors.</param>
        void SaveChangedConfiguration4DriveTrain(IConfiguration motorConfiguration, IConfiguration gearboxConfiguration, int numberOfMotors);

        /// <summary>
        /// Saves the changed configuration for the DriveSystem
        /// </summary>
        /// <param name="isMotorMounted">The indicator for MotorProvided component</param>
        /// <param name="motorConfiguration">The complete configuration.</param>
        /// <param name="inverterConfiguration">The complete configuration of inverter.</param>
        void SaveChangedConfiguration4DriveSystem(bool isMotorMounted, IConfiguration motorConfiguration, IConfiguration inverterConfiguration);

        /// <summary>
        /// Saves the changed configuration.
        /// </summary>
        /// <param name="configuration">The complete configuration.</param>
        /// <param name="connectedOrderNumber">The connected order number.</param>
        /// <param name="numberOfMotors">The number of motors.</param>
        void SaveChangedConfiguration(IConfiguration configuration, string connectedOrderNumber, int numberOfMotors);

        /// <summary>
        /// Binds the updater to one device, its storage and the backend services that later saves
        /// use.
        /// </summary>
        void Initialize(IReadOnlyDevice device, IPersistentStorage storage, IBackendServiceContainer services);
        void Deinitialize();
    }
}
