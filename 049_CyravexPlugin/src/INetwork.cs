using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network.
/// </summary>
[PublicAPI]
public interface INetwork : IReadOnlyNetwork, IAccessor, IPropertyContainer, ILogicalConnectable
{
    /// <summary>
    /// Gets and sets the name of the network. An error is thrown when the system network type name is attempted to be set.
    /// </summary>
    new string Name { get; set; }

    /// <summary>
    /// Connects the network to a device.
    /// </summary>
    /// <param name="device">The device to associate with the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion. ConnectionType.Reference cannot delete objects.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Connect(IReadOnlyDevice device, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Connects the network to a network interface.
    /// </summary>
    /// <param name="networkInterface">The network interface to associate with the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion, does not work with Article. ConnectionType.Reference cannot delete objects.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Connect(IReadOnlyNetworkInterface networkInterface, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Connects the network to an article. The ConnectionType.Composite cannot be used.
    /// </summary>
    /// <param name="article">The article to associate with the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion, does not work with Article. ConnectionType.Reference cannot delete objects.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Connect(IReadOnlyArticle article, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Connects the network to an article container.
    /// </summary>
    /// <param name="container">The article container to associate with the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion, does not work with Article. ConnectionType.Reference cannot delete objects.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Connect(IReadOnlyArticleContainer container, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Connects the network to an extensible group.
    /// </summary>
    /// <param name="group">The extensible group to associate with the network.</param>
    /// <param name="connectionType">ConnectionType.Composite allows reference deletion, does not work with Article. ConnectionType.Reference cannot delete objects.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Connect(IReadOnlyExtensibleGroup group, ConnectionType connectionType = ConnectionType.Composite);

    /// <summary>
    /// Disconnects the network from a device.
    /// </summary>
    /// <param name="device">The device to disassociate from the network.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Disconnect(IReadOnlyDevice device);

    /// <summary>
    /// Disconnects the network from an article.
    /// </summary>
    /// <param name="article">The article to disassociate from the network.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Disconnect(IReadOnlyArticle article);
    
    /// <summary>
    /// Disconnects the network from an extensible group.
    /// </summary>
    /// <param name="group">The extensible group to disassociate from the network.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Disconnect(IReadOnlyExtensibleGroup group);
    
    /// <summary>
    /// Disconnects the network from a network interface.
    /// </summary>
    /// <param name="networkInterface">The network interface to disassociate from the network.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Disconnect(IReadOnlyNetworkInterface networkInterface);

    /// <summary>
    /// Disconnects the network from an article container.
    /// </summary>
    /// <param name="container">The article container to disassociate from the network.</param>
    /// <exception cref="Exceptions.ConnectionNotAllowedException"></exception>
    void Disconnect(IReadOnlyArticleContainer container);

    /// <summary>
    /// Gets all connected article containers.
    /// </summary>
    IEnumerable<IArticleContainer> GetConnectedArticleContainers();

    /// <summary>
    /// Gets all connected articles.
    /// </summary>
    IEnumerable<IArticle> GetConnectedArticles();

    /// <summary>
    /// Gets all connected devices.
    /// </summary>
    IEnumerable<IDevice> GetConnectedDevices();

    /// <summary>
    /// Gets all connected extensible groups.
    /// </summary>
    IEnumerable<IReadOnlyExtensibleGroup> GetConnectedExtensibleGroups();
}
