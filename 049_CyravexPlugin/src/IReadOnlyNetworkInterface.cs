using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network interface with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyNetworkInterface : IReadOnlyPropertyContainer, IReadOnlyAccessor
{
    /// <summary>
    /// Gets the address of the network interface.
    /// </summary>
    NetworkAddress Address { get; }

    /// <summary>
    /// Gets the type of the network interface.
    /// </summary>
    NetworkInterfaceType NetworkInterfaceType { get; }

    /// <summary>
    /// Gets the network type of the network interface.
    /// </summary>
    NetworkType NetworkType { get; }

    /// <summary>
    /// Compares the properties of two network interfaces.
    /// </summary>
    bool Compare(IReadOnlyNetworkInterface networkInterface);

    /// <summary>
    /// Gets the article associated with the network interface.
    /// </summary>
    IReadOnlyArticle GetArticle();

    /// <summary>
    /// Gets the network ports of the network interface.
    /// </summary>
    IEnumerable<IReadOnlyNetworkPort> GetNetworkPorts();
}
