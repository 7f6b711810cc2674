using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network port.
/// </summary>
[PublicAPI]
public interface INetworkPort : IReadOnlyNetworkPort
{
    /// <summary>
    /// Returns the network interface to which the port is assigned.
    /// </summary>
    INetworkInterface GetNetworkInterface();
}
