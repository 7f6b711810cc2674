namespace Cyravex.Plugin;

/// <summary>
/// Represents a set of graph changes.
/// </summary>
[PublicAPI]
public class GraphChangeSet
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="GraphChangeSet"/> class.
    /// </summary>
    /// <param name="articleChanges">The article changes.</param>
    /// <param name="deviceChanges">The device changes.</param>
    /// <param name="createdArticles">The created articles.</param>
    /// <param name="createdDevices">The created devices.</param>
    /// <param name="removedArticles">The removed articles.</param>
    /// <param name="removedDevices">The removed devices.</param>
    /// <param name="createdNetworks">The created networks.</param>
    /// <param name="removedNetworks">The removed networks.</param>
    /// <param name="networkChanges">The network changes.</param>
    /// <param name="articleContainerChanges">The article container changes.</param>
    /// <param name="createdArticleContainers">The created article containers.</param>
    /// <param name="removedArticleContainers">The removed article containers.</param>
    /// <param name="createdGroups">The created groups.</param>
    /// <param name="removedGroups">The removed groups.</param>
    /// <param name="groupChanges">The group changes.</param>
    /// <param name="createdConnections">The created connections.</param>
    /// <param name="removedConnections">The removed connections.</param>
    /// <param name="logicalConnectionChanges">The changed connections.</param>
    /// <param name="slotChanges">The change slots.</param>
    /// <param name="changeReason">The change reason</param>
    internal GraphChangeSet(IEnumerable<ArticleChange> articleChanges,
                            IEnumerable<DeviceChange> deviceChanges,
                            IEnumerable<IReadOnlyArticle> createdArticles,
                            IEnumerable<IReadOnlyDevice> createdDevices,
                            IEnumerable<ArticleRemoval> removedArticles,
                            IEnumerable<DeviceRemoval> removedDevices,
                            IEnumerable<IReadOnlyNetwork> createdNetworks,
                            IEnumerable<IReadOnlyNetwork> removedNetworks,
                            IEnumerable<NetworkChange> networkChanges,
                            IEnumerable<ArticleContainerChange> articleContainerChanges,
                            IEnumerable<IReadOnlyArticleContainer> createdArticleContainers,
                            IEnumerable<ArticleContainerRemoval> removedArticleContainers,
                            IEnumerable<IReadOnlyGroup> createdGroups,
                            IEnumerable<GroupRemoval> removedGroups,
                            IEnumerable<GroupChange> groupChanges,
                            IEnumerable<ILogicalConnection> createdConnections,
                            IEnumerable<ILogicalConnection> removedConnections,
                            IEnumerable<LogicalConnectionChange> logicalConnectionChanges,
                            IEnumerable<SlotChange> slotChanges,
                            GraphChangeReason changeReason)
    {
        // The constructor is internal, so only this assembly builds change sets and extensions
        // only receive them. Each ToList enumerates its argument exactly once, so lazy sequences
        // run here and later changes to the source collections do not show up in the set. A null
        // argument throws here.
        RemovedArticles = removedArticles.ToList();
        RemovedDevices = removedDevices.ToList();
        CreatedDevices = createdDevices.ToList();
        CreatedArticles = createdArticles.ToList();
        ArticleChanges = articleChanges.ToList();
        DeviceChanges = deviceChanges.ToList();

        // Networks are grouped the same way: created, removed, then changed.
        CreatedNetworks = createdNetworks.ToList();
        RemovedNetworks = removedNetworks.ToList();
        NetworkChanges = networkChanges.ToList();

        CreatedArticleContainers = createdArticleContainers.ToList();
        RemovedArticleContainers = removedArticleContainers.ToList();
        ArticleContainerChanges = articleContainerChanges.ToList();

        RemovedGroups = removedGroups.ToList();
        CreatedGroups = createdGroups.ToList();
        GroupChanges = groupChanges.ToList();

        // The connection parameters fill the LogicalConnection properties under different names.
        // createdConnections and removedConnections map to Created- and RemovedLogicalConnections,
        // and logicalConnectionChanges maps to ChangedLogicalConnections. These three are public
        // settable Lists, unlike the read-only properties, so they can be replaced or edited after
        // construction. HasChanges reads them on every call, so they must stay non-null.
        CreatedLogicalConnections = createdConnections.ToList();
        RemovedLogicalConnections = removedConnections.ToList();
        ChangedLogicalConnections = logicalConnectionChanges.ToList();
        SlotChanges = slotChanges.ToList();
        // ChangeReason is stored as given and does not count as a change for HasChanges.
        ChangeReason = changeReason;
    }

    /// <summary>
    /// Gets or sets the created logical connections.
    /// </summary>
    public List<ILogicalConnection> CreatedLogicalConnections { get; set; }

    /// <summary>
    /// Gets or sets the removed logical connections.
    /// </summary>
    public List<ILogicalConnection> RemovedLogicalConnections { get; set; }

    /// <summary>
    /// Gets or sets the changed logical connections.
    /// </summary>
    public List<LogicalConnectionChange> ChangedLogicalConnections { get; set; }

    /// <summary>
    /// Gets the change reason
    /// </summary>
    public GraphChangeReason ChangeReason { get; }

    /// <summary>
    ///   Holds the change for articles that are in an article container
    /// </summary>
    public IReadOnlyList<ArticleChange> ArticleChanges { get; }

    /// <summary>
    ///   Holds the changes for article containers
    /// </summary>
    public IReadOnlyList<ArticleContainerChange> ArticleContainerChanges { get; }

    /// <summary>
    ///   Holds the newly created article container items
    /// </summary>
    public IReadOnlyList<IReadOnlyArticleContainer> CreatedArticleContainers { get; }

    /// <summary>
    ///   Holds the newly created article items
    /// </summary>
    public IReadOnlyList<IReadOnlyArticle> CreatedArticles { get; }

    /// <summary>
    ///   Holds the newly created device items
    /// </summary>
    public IReadOnlyList<IReadOnlyDevice> CreatedDevices { get; }

    /// <summary>
    ///   Holds the newly created group items
    /// </summary>
    public IReadOnlyList<IReadOnlyGroup> CreatedGroups { get; }

    /// <summary>
    ///   Holds the newly created network items
    /// </summary>
    public IReadOnlyList<IReadOnlyNetwork> CreatedNetworks { get; }

    /// <summary>
    ///   Holds the changes for device items
    /// </summary>
    public IReadOnlyList<DeviceChange> DeviceChanges { get; }


    /// <summary>
    ///   Holds the changes for group items
    /// </summary>
    public IReadOnlyList<GroupChange> GroupChanges { get; }

    /// <summary>
    /// Computed on every read, not cached. It is true as soon as any of the 19 lists is non-empty
    /// and stops checking at the first one found. A set whose lists are all empty reports no
    /// changes, whatever its ChangeReason.
    /// </summary>
    internal bool HasChanges => ArticleChanges.Any()
                                    || DeviceChanges.Any()
                                    || RemovedArticles.Any()
                                    || RemovedDevices.Any()
                                    || CreatedArticles.Any()
                                    || CreatedDevices.Any()
                                    || CreatedNetworks.Any()
                                    || RemovedNetworks.Any()
                                    || NetworkChanges.Any()
                                    || RemovedArticleContainers.Any()
                                    || CreatedArticleContainers.Any()
                                    || ArticleContainerChanges.Any()
                                    || CreatedGroups.Any()
                                    || RemovedGroups.Any()
                                    || GroupChanges.Any()
                                    || CreatedLogicalConnections.Any()
                                    || RemovedLogicalConnections.Any()
                                    || ChangedLogicalConnections.Any()
                                    || SlotChanges.Any();

    /// <summary>
    ///   Holds the changes for network items
    /// </summary>
    public IReadOnlyList<NetworkChange> NetworkChanges { get; }

    /// <summary>
    ///   Holds the removals for article container items
    /// </summary>
    public IReadOnlyList<ArticleContainerRemoval> RemovedArticleContainers { get; }

    /// <summary>
    ///   Holds the removals for article items
    /// </summary>
    public IReadOnlyList<ArticleRemoval> RemovedArticles { get; }

    /// <summary>
    ///   Holds the removals for device items
    /// </summary>
    public IReadOnlyList<DeviceRemoval> RemovedDevices { get; }

    /// <summary>
    ///   Holds the removals for group items
    /// </summary>
    public IReadOnlyList<GroupRemoval> RemovedGroups { get; }

    /// <summary>
    ///   Holds the removals for network items
    /// </summary>
    public IReadOnlyList<IReadOnlyNetwork> RemovedNetworks { get; }

    /// <summary>
    ///   Holds the change for slot
    /// </summary>
    public IReadOnlyList<SlotChange> SlotChanges { get; }
}
