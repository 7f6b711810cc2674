using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network interface.
/// </summary>
[PublicAPI]
public interface INetworkInterface : IReadOnlyNetworkInterface, IAccessor, IPropertyContainer, ILogicalConnectable
{
    /// <summary>
    /// Gets or sets the address of the network interface.
    /// </summary>
    NetworkAddress Address { get; set; }

    /// <summary>
    /// Gets or sets the network type of the network interface.
    /// </summary>
    NetworkType NetworkType { get; set; }

    /// <summary>
    /// Creates a network port.
    /// </summary>
    INetworkPort CreateNetworkPort(NetworkPortDefinition definition);

    /// <summary>
    /// Gets the article associated with the network interface.
    /// </summary>
    IArticle GetArticle();

    /// <summary>
    /// Removes a network port.
    /// </summary>
    void RemoveNetworkPort(IReadOnlyNetworkPort networkPort);

    /// <summary>
    /// Gets Profinet connection used to connect Profinet controller and devices.
    /// </summary>
    IProfinetConnection ProfinetConnection();
}
