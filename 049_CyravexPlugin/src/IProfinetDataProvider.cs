using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides Profinet data and connection details for a specific device or module based on its network interface.
/// </summary>
[PublicAPI]
public interface IProfinetDataProvider
{
    /// <returns>true - if the device/module can act as Profinet IOController, else false.</returns>
    bool CanBeIoController(IReadOnlyDevice device, IReadOnlyNetworkInterface networkInterface);


    /// <returns>true - if the device/module can act as Profinet IODevice, else false.</returns>
    bool CanBeIoDevice(IReadOnlyDevice device, IReadOnlyNetworkInterface networkInterface);
}
