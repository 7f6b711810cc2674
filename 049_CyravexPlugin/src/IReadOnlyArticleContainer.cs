using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an article container.
/// </summary>
[PublicAPI]
public interface IReadOnlyArticleContainer : IReadOnlyPropertyContainer, IReadOnlyAccessor, IReadOnlyNetworkConnectable
{
    /// <summary>
    /// The type of the article container.
    /// </summary>
    string ContainerType { get; }

    /// <summary>
    /// Gets a list of articles.
    /// </summary>
    IEnumerable<IReadOnlyArticle> GetArticles();

    /// <summary>
    /// Gets a list of connected article containers.
    /// </summary>
    IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers();

    /// <summary>
    /// Gets a list of connected devices.
    /// </summary>
    IEnumerable<IReadOnlyDevice> GetConnectedDevices();

    /// <summary>
    /// Gets the device associated with the article container.
    /// </summary>
    IReadOnlyDevice GetDevice();

    /// <summary>
    /// Gets the group associated with the article container.
    /// </summary>
    IReadOnlyExtensibleGroup GetGroup();

    /// <summary>
    /// Gets a list of order deltas.
    /// </summary>
    IEnumerable<IReadOnlyOrderDelta> GetOrderDeltas();
}
