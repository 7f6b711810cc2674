namespace Cyravex.Plugin
{
    /// <summary>
    ///   Base class used to create readonly device types from cloud
    /// </summary>
    [PublicAPI]
    public abstract class CloudPluginDeviceType : BasePluginDeviceType
    {
        /// <summary>
        /// Adds nothing to BasePluginDeviceType; it is a separate base so the cloud kind of device
        /// type can be told apart by its type.
        /// </summary>
        protected CloudPluginDeviceType()
        {
        }
    }
}
