using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a extensible group.
/// </summary>
[PublicAPI]
public interface IExtensibleGroup : IReadOnlyExtensibleGroup, IGroup
{
    /// <summary>
    /// Creates a container in the group.
    /// </summary>
    /// <param name="containerType">The type of the container to create (as defined by its <see cref="ExtensibleGroupType.ContainerTypes"/>).</param>
    IArticleContainer CreateContainer(string containerType);
    
    /// <summary>
    /// Removes a container from the group.
    /// </summary>
    void Remove(params IReadOnlyArticleContainer[] containers);
    
    /// <summary>
    /// Gets all containers in the group.
    /// </summary>
    IEnumerable<IArticleContainer> GetContainers();
}
