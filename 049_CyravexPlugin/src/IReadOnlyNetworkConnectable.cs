using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an identifiable that can be connected to a network.
/// </summary>
[PublicAPI]
public interface IReadOnlyNetworkConnectable
{
    /// <summary>
    /// Return the connected Ethernet networks of a device.
    /// </summary>
    /// <param name="directlyConnectedOnly">'False' returns networks connected via a combination of device and networkInterface. 'True' returns directly connected networks only.</param>
    IEnumerable<IReadOnlyNetwork> GetConnectedNetworks(bool directlyConnectedOnly = false);
}
