using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a network with read-only access.
/// </summary>
[PublicAPI]
public interface IReadOnlyNetwork : IReadOnlyPropertyContainer, IReadOnlyAccessor
{
    /// <summary>
    /// Gets the type of the network.
    /// </summary>
    NetworkType Type { get; }

    /// <summary>
    /// Gets the connected article containers.
    /// </summary>
    IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers();

    /// <summary>
    /// Gets the connected articles.
    /// </summary>
    IEnumerable<IReadOnlyArticle> GetConnectedArticles();

    /// <summary>
    /// Gets the connected devices.
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetConnectedDevices();

    /// <summary>
    /// Gets the connected extensible groups.
    /// </summary>
    IEnumerable<IReadOnlyExtensibleGroup> GetConnectedExtensibleGroups();

    /// <summary>
    /// Gets the connected network interfaces.
    /// </summary>
    IEnumerable<IReadOnlyNetworkInterface> GetConnectedNetworkInterfaces();
}
