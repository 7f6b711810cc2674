using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an extensible group.
/// </summary>
[PublicAPI]
public interface IReadOnlyExtensibleGroup : IReadOnlyGroup
{
    /// <summary>
    /// The type of the group.
    /// </summary>
    ExtensibleGroupType Type { get; }

    /// <summary>
    /// Gets the list of containers.
    /// </summary>
    IEnumerable<IReadOnlyArticleContainer> GetContainers();
}
