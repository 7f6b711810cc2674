using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Controls Profinet connection actions for a Profinet controller.
/// </summary>
[PublicAPI]
public interface IProfinetConnection
{
    /// <summary>
    /// Connects a I/O device to the connected controller.
    /// </summary>
    /// <param name="ioDevice">Profinet I/O Device to connect.</param>
    /// <exception cref="Exceptions.ControllerNotFoundException"></exception>
    /// <exception cref="Exceptions.UnmatchingProfinetConnectionException"></exception>
    /// <exception cref="Exceptions.ErrorWhileConnectingIODeviceToControllerException"></exception>
    void ConnectIoDevice(INetworkInterface ioDevice);

    /// <summary>
    /// Connects a Profinet Controller to a IO Device.
    /// </summary>
    /// <param name="controller">Profinet Controller to connect.</param>
    /// <exception cref="Exceptions.IODeviceNotFoundException"></exception>
    /// <exception cref="Exceptions.UnmatchingProfinetConnectionException"></exception>
    /// <exception cref="Exceptions.ErrorWhileConnectingIODeviceToControllerException"></exception>
    void ConnectToController(INetworkInterface controller);

    /// <summary>
    /// Disconnects a Profinet Controller from a IO Device.
    /// </summary>
    /// <param name="controller">Profinet Controller to disconnect.</param>
    /// <exception cref="Exceptions.IODeviceNotFoundException"></exception>
    /// <exception cref="Exceptions.ErrorWhileDisconnectingConnectionException"></exception>
    void DisconnectFromController(INetworkInterface controller);

    /// <summary>
    /// Disconnects a I/O device from the connected controller.
    /// </summary>
    /// <param name="ioDevice">Profinet I/O Device to disconnect.</param>
    /// <exception cref="Exceptions.ControllerNotFoundException"></exception>
    /// <exception cref="Exceptions.ErrorWhileConnectingIODeviceToControllerException"></exception>
    void DisconnectIoDevice(INetworkInterface ioDevice);
}
