using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network port with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyNetworkPort : IReadOnlyAccessor
{
    /// <summary>
    /// Returns the network interface to which the port is assigned.
    /// </summary>
    IReadOnlyNetworkInterface GetNetworkInterface();
}
