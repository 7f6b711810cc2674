using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a graph with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyGraph
{
    /// <summary>
    /// Gets the specified article.
    /// </summary>
    IReadOnlyArticle GetArticle(string id);

    /// <summary>
    /// Gets the specified article container.
    /// </summary>
    IReadOnlyArticleContainer GetArticleContainer(string id);

    /// <summary>
    /// Gets all article containers.
    /// </summary>
    IEnumerable<IReadOnlyArticleContainer> GetArticleContainers();

    /// <summary>
    /// Gets all articles.
    /// </summary>
    IEnumerable<IReadOnlyArticle> GetArticles();

    /// <summary>
    /// Gets the specified device.
    /// </summary>
    IReadOnlyDevice GetDevice(string id);

    /// <summary>
    /// Gets all devices.
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetDevices();

    /// <summary>
    /// Get the specified extensible group.
    /// </summary>
    IReadOnlyExtensibleGroup GetExtensibleGroup(string groupId);
    
    /// <summary>
    /// Gets the extensible groups of the specified type.
    /// </summary>
    IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups(ExtensibleGroupType type);

    /// <summary>
    /// Gets a list of readonly extensible groups
    /// </summary>
    IEnumerable<IReadOnlyExtensibleGroup> GetExtensibleGroups();

    /// <summary>
    /// Gets the specified group.
    /// </summary>
    IReadOnlyGroup GetGroup(string id);

    /// <summary>
    /// Gets all groups.
    /// </summary>
    IEnumerable<IReadOnlyGroup> GetGroups();

    /// <summary>
    /// Gets the specified network.
    /// </summary>
    IReadOnlyNetwork GetNetwork(string id);
    
    /// <summary>
    /// Gets the specified network interface.
    /// </summary>
    IReadOnlyNetworkInterface GetNetworkInterface(string id);

    /// <summary>
    /// Gets all networks.
    /// </summary>
    IEnumerable<IReadOnlyNetwork> GetNetworks();

    /// <summary>
    /// Gets the project root.
    /// </summary>
    IReadOnlyGroup GetProject();
}
