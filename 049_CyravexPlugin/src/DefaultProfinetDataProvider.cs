namespace Cyravex.Plugin
{
    /// <summary>
    ///   This class is an internal implementation of <see cref="IProfinetDataProvider" /> for HostCore.
    ///   It is used if no external implementation is registered.
    /// </summary>
    internal class DefaultProfinetDataProvider : IProfinetDataProvider
    {
        /// <summary>
        /// With the default, no device is treated as a PROFINET IO device or IO controller until a
        /// real provider is registered.
        /// </summary>
        public bool CanBeIoDevice(IReadOnlyDevice device, IReadOnlyNetworkInterface networkInterface)
        {
            return false;
        }

        public bool CanBeIoController(IReadOnlyDevice device, IReadOnlyNetworkInterface networkInterface)
        {
            return false;
        }
    }
}
