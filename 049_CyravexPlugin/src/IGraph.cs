using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a graph that allows full write access.
/// </summary>
[PublicAPI]
public interface IGraph : IReadOnlyGraph
{
    /// <inheritdoc/>
    new IArticle GetArticle(string id);
    
    /// <inheritdoc cref="IReadOnlyGraph.GetArticleContainer"/>
    new IArticleContainer GetArticleContainer(string id);
    
    /// <inheritdoc cref="IReadOnlyGraph.GetArticleContainers"/>
    new IEnumerable<IArticleContainer> GetArticleContainers();
    
    /// <inheritdoc cref="IReadOnlyGraph.GetArticles()"/>
    new IEnumerable<IArticle> GetArticles();
    
    /// <inheritdoc cref="IReadOnlyGraph.GetDevice"/>
    new IDevice GetDevice(string id);
    
    /// <inheritdoc cref="IReadOnlyGraph.GetDevices()"/>
    new IEnumerable<IDevice> GetDevices();
    
    /// <inheritdoc cref="IReadOnlyGraph.GetExtensibleGroup"/>
    new IExtensibleGroup GetExtensibleGroup(string id);

    /// <inheritdoc cref="IReadOnlyGraph.GetExtensibleGroups(ExtensibleGroupType)"/>
    new IEnumerable<IExtensibleGroup> GetExtensibleGroups(ExtensibleGroupType type);

    /// <inheritdoc cref="IReadOnlyGraph.GetGroup"/>
    new IGroup GetGroup(string id);
    
    /// <inheritdoc cref="IReadOnlyGraph.GetGroups()"/>
    new IEnumerable<IGroup> GetGroups();

    /// <inheritdoc cref="IReadOnlyGraph.GetNetwork"/>
    new INetwork GetNetwork(string id);
    
    /// <inheritdoc cref="IReadOnlyGraph.GetNetworkInterface"/>
    new INetworkInterface GetNetworkInterface(string id);

    /// <inheritdoc cref="IReadOnlyGraph.GetNetworks"/>
    new IEnumerable<INetwork> GetNetworks();
    
    /// <inheritdoc cref="IReadOnlyGraph.GetProject"/>
    new IGroup GetProject();
    
    /// <summary>
    /// Copies the identifiable to the target group.
    /// </summary>
    void Copy(IReadOnlyAccessor element, IReadOnlyGroup target);

    /// <summary>
    /// Creates a network.
    /// </summary>
    INetwork CreateNetwork(string name, NetworkType type);

    /// <summary>
    /// Gets a writable accessor for the slot represented by the <paramref name="slot"/>.
    /// </summary>
    ISlot GetWriter(IReadOnlySlot slot);

    /// <summary>
    /// Gets a writable accessor for the article represented by the <paramref name="article"/>.
    /// </summary>
    IArticle GetWriter(IReadOnlyArticle article);

    /// <summary>
    /// Gets a writable accessor for the group represented by the <paramref name="group"/>.
    /// </summary>
    IGroup GetWriter(IReadOnlyGroup group);
    
    /// <summary>
    /// Gets a writable accessor for the article container represented by the <paramref name="articleContainer"/>.
    /// </summary>
    IArticleContainer GetWriter(IReadOnlyArticleContainer articleContainer);

    /// <summary>
    /// Gets a writable accessor for the extensible group represented by the <paramref name="group"/>.
    /// </summary>
    IExtensibleGroup GetWriter(IReadOnlyExtensibleGroup group);

    /// <summary>
    /// Gets a writable accessor for the device represented by the <paramref name="device"/>.
    /// </summary>
    IDevice GetWriter(IReadOnlyDevice device);

    /// <summary>
    /// Gets a writable accessor for the network represented by the <paramref name="network"/>.
    /// </summary>
    INetwork GetWriter(IReadOnlyNetwork network);

    /// <summary>
    /// Gets a writable accessor for the network interface represented by the <paramref name="networkInterface"/>.
    /// </summary>
    INetworkInterface GetWriter(IReadOnlyNetworkInterface networkInterface);

    /// <summary>
    /// Moves the element to the target group.
    /// </summary>
    void Move(IReadOnlyAccessor element, IReadOnlyGroup target);

    /// <summary>
    /// Removes the networks form the graph. The connected interfaces will be disconnected.
    /// </summary>
    void Remove(params IReadOnlyNetwork[] networks);

    /// <summary>
    /// Removes the devices from the graph.
    /// </summary>
    void Remove(params IReadOnlyDevice[] devices);

    /// <summary>
    /// Removes the groups and children from the graph.
    /// </summary>
    void Remove(params IReadOnlyGroup[] groups);
}
