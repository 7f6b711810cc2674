using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an identifiable that can be connected to a network.
/// </summary>
[PublicAPI]
public interface INetworkConnectable : IReadOnlyNetworkConnectable
{
    /// <summary>
    /// Connects an object to an Ethernet network.
    /// </summary>
    /// <param name="network">The network to connect.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion. ConnectionType.Reference cannot delete objects.</param>
    void ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Creates an Ethernet network and connects an object.
    /// </summary>
    /// <param name="name">The name of the network.</param>
    /// <param name="type">The type of the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion. ConnectionType.Reference cannot delete objects.</param>
    INetwork CreateNetworkAndConnect(string name, NetworkType type, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Disconnects an object from an Ethernet network.
    /// </summary>
    /// <param name="network">The network to be disconnected.</param>
    void DisconnectFrom(IReadOnlyNetwork network);

    /// <summary>
    /// Return the connected Ethernet networks of a device.
    /// </summary>
    /// <param name="directlyConnectedOnly">'False' returns networks connected via a combination of device and networkInterface. 'True' returns directly connected networks only.</param>
    IEnumerable<INetwork> GetConnectedNetworks(bool directlyConnectedOnly = false);
}
