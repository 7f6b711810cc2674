/*
 * Turns a batch of raw graph change records into a categorized GraphChangeSet. A public
 * GetChangeSet overload reads the sender as a list of records and maps the context name to a
 * GraphChangeReason. ExtractDistinctChanges then flattens and de-duplicates the records into
 * (element, key) pairs, and the overload can keep only pairs under a given project or device.
 * CreateChangeSet wraps each element in a read-only accessor and sorts it into added, removed or
 * changed lists per element kind, with network connections, logical connections and slot targets
 * handled separately. Each key is either a property or dictionary key name, or one of the two '#'
 * markers for creation and removal.
 */
#region model

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

#endregion

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Holds no state besides GraphServices; each call works only on its arguments and the services
    /// it resolves.
    /// </summary>
    public static class GraphChangeSetHelper
    {
        /// <summary>
        /// Marker keys share the string slot with property names. A record's key is compared
        /// against them first, so a real property with one of these names would be read as a
        /// creation or removal.
        /// </summary>
        internal const string ElementCreatedKey = "#ElementCreated";
        internal const string ElementRemovedKey = "#ElementRemoved";
        /// <summary>
        /// Property name that, on a slot, is reported as a SlotChange rather than falling through
        /// to the logical connection check.
        /// </summary>
        internal const string TargetKey = "Target";

        /// <summary>
        /// Optional override for the accessor services; while it is null, each CreateChangeSet call
        /// resolves the services from the service locator instead.
        /// </summary>
        internal static IGraphAccessorServices GraphServices { get; set; }

        private static GraphChangeSet CreateChangeSet(IEnumerable<Tuple<GraphElement, string>> changes, GraphChangeReason changeReason)
        {
            // Resolved once per call and passed to every accessor built below, so all accessors in
            // one change set share the same services.
            var graphServices = GraphServices ?? ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

            var articleChanges = new List<ArticleChange>();
            var deviceChanges = new List<DeviceChange>();
            var networkChanges = new List<NetworkChange>();
            var addedArticles = new List<IReadOnlyArticle>();
            var removedArticles = new List<ArticleRemoval>();
            var addedDevices = new List<IReadOnlyDevice>();
            var removedDevices = new List<DeviceRemoval>();
            var addedNetworks = new List<IReadOnlyNetwork>();
            var removedNetworks = new List<IReadOnlyNetwork>();
            var addedArticleContainers = new List<IReadOnlyArticleContainer>();
            var removedArticleContainers = new List<ArticleContainerRemoval>();
            var articleContainerChanges = new List<ArticleContainerChange>();
            var addedGroups = new List<IReadOnlyGroup>();
            var removedGroups = new List<GroupRemoval>();
            var groupChanges = new List<GroupChange>();
            var logicalConnectionChanges = new List<LogicalConnectionChange>();
            var addedLogicalConnections = new List<ILogicalConnection>();
            var removedLogicalConnections = new List<ILogicalConnection>();
            var slotChanges = new List<SlotChange>();

            // Materialized once because the input may be a lazy filter from a GetChangeSet
            // overload, and FindParentFromChangeSet scans the whole list again for every removed
            // element.
            var changeList = changes.ToList();
            foreach (var change in changeList)
            {
                // Null when the element is not one of the kinds ExtractAccessorFromChange maps,
                // such as a connection or an edge; those are handled in the else branches below.
                var accessor = ExtractAccessorFromChange(change, graphServices);

                // The creation and removal markers are checked before the element kind; any other
                // key is treated as a change to that key of the element.
                if (change.Item2 == ElementCreatedKey)
                {
                    if (null != accessor)
                    {
                        // The type checks run in this order and only the first match is used, so
                        // an accessor implementing several of these interfaces lands in only one
                        // list.
                        if (accessor is IReadOnlyArticle)
                        {
                            addedArticles.Add(accessor as IReadOnlyArticle);
                        }
                        else if (accessor is IReadOnlyDevice)
                        {
                            addedDevices.Add(accessor as IReadOnlyDevice);
                        }
                        else if (accessor is IReadOnlyNetwork)
                        {
                            addedNetworks.Add(accessor as IReadOnlyNetwork);
                        }
                        else if (accessor is IReadOnlyGroup)
                        {
                            addedGroups.Add(accessor as IReadOnlyGroup);
                        }
                        else if (accessor is IReadOnlyArticleContainer)
                        {
                            addedArticleContainers.Add(accessor as IReadOnlyArticleContainer);
                        }
                    }
                    else
                    {
                        // A created element without an accessor may be a connection into a
                        // network. GetOrCreateNetworkChange keeps one NetworkChange per network,
                        // so several new connections to the same network are collected as Connect
                        // calls on a single entry.
                        var networkChange = ExtractNetworkChangeFromChange(change, graphServices, networkChanges);
                        if (null != networkChange)
                        {
                            var networkItem = ExtractNetworkItemFromChange(change, graphServices);
                            if (null != networkItem)
                            {
                                if (networkItem is IReadOnlyArticle)
                                {
                                    networkChange.Connect(networkItem as IReadOnlyArticle);
                                }
                                else if (networkItem is IReadOnlyArticleContainer)
                                {
                                    networkChange.Connect(networkItem as IReadOnlyArticleContainer);
                                }
                                else if (networkItem is IReadOnlyDevice)
                                {
                                    networkChange.Connect(networkItem as IReadOnlyDevice);
                                }
                            }
                        }

                        // Checked independently of the network case, so the same element can be
                        // recorded both as a network connection and as a new logical connection if
                        // it is a typed edge.
                        var logicalConnection = ExtractLogicalConnectionFromChange(change, graphServices);
                        if (null != logicalConnection)
                        {
                            addedLogicalConnections.Add(logicalConnection);
                        }
                    }
                }
                else if (change.Item2 == ElementRemovedKey)
                {
                    if (null != accessor)
                    {
                        // Looks for the removed association that pointed at this element so the
                        // removal can record where the element sat; the parent may be null.
                        var parent = FindParentFromChangeSet(accessor, changeList, graphServices);
                        if (accessor is IReadOnlyArticle)
                        {
                            // Parents are narrowed with as, so a parent of an unexpected kind
                            // reaches the removal constructor as null rather than failing. An
                            // article is filed under a device if its parent is one, otherwise
                            // under an article container.
                            if (parent is IReadOnlyDevice)
                            {
                                removedArticles.Add(new ArticleRemoval(accessor as IReadOnlyArticle, parent as IReadOnlyDevice));
                            }
                            else
                            {
                                removedArticles.Add(new ArticleRemoval(accessor as IReadOnlyArticle, parent as IReadOnlyArticleContainer));
                            }
                        }
                        else if (accessor is IReadOnlyDevice)
                        {
                            // A device's parent is taken as a group, while a removed network
                            // records no parent at all.
                            removedDevices.Add(new DeviceRemoval(accessor as IReadOnlyDevice, parent as IReadOnlyGroup));
                        }
                        else if (accessor is IReadOnlyNetwork)
                        {
                            removedNetworks.Add(accessor as IReadOnlyNetwork);
                        }
                        else if (accessor is IReadOnlyGroup)
                        {
                            removedGroups.Add(new GroupRemoval(accessor as IReadOnlyGroup, parent as IReadOnlyGroup));
                        }
                        else if (accessor is IReadOnlyArticleContainer)
                        {
                            // An article container likewise belongs to a device if its parent is
                            // one, otherwise to an extensible group.
                            if (parent is IReadOnlyDevice)
                            {
                                removedArticleContainers.Add(new ArticleContainerRemoval(accessor as IReadOnlyArticleContainer, parent as IReadOnlyDevice));
                            }
                            else
                            {
                                removedArticleContainers.Add(new ArticleContainerRemoval(accessor as IReadOnlyArticleContainer, parent as IReadOnlyExtensibleGroup));
                            }
                        }
                    }
                    else
                    {
                        // Mirrors the creation branch: the connection's source is recorded with
                        // Disconnect on the shared entry for its network.
                        var networkChange = ExtractNetworkChangeFromChange(change, graphServices, networkChanges);
                        if (null != networkChange)
                        {
                            var networkItem = ExtractNetworkItemFromChange(change, graphServices);
                            if (null != networkItem)
                            {
                                if (networkItem is IReadOnlyArticle)
                                {
                                    networkChange.Disconnect(networkItem as IReadOnlyArticle);
                                }
                                else if (networkItem is IReadOnlyArticleContainer)
                                {
                                    networkChange.Disconnect(networkItem as IReadOnlyArticleContainer);
                                }
                                else if (networkItem is IReadOnlyDevice)
                                {
                                    networkChange.Disconnect(networkItem as IReadOnlyDevice);
                                }
                            }
                        }

                        // A removed typed edge is reported as a removed logical connection,
                        // independent of the network check above.
                        var logicalConnection = ExtractLogicalConnectionFromChange(change, graphServices);
                        if (null != logicalConnection)
                        {
                            removedLogicalConnections.Add(logicalConnection);
                        }
                    }
                }
                else if (accessor is IReadOnlyArticle)
                {
                    // Any key other than the two markers is a property or dictionary key name,
                    // stored as given together with the element's accessor.
                    articleChanges.Add(new ArticleChange(accessor, change.Item2));
                }
                else if (accessor is IReadOnlyDevice)
                {
                    deviceChanges.Add(new DeviceChange(accessor, change.Item2));
                }
                else if (accessor is IReadOnlyArticleContainer)
                {
                    articleContainerChanges.Add(new ArticleContainerChange(accessor, change.Item2));
                }
                else if (accessor is IReadOnlyGroup)
                {
                    groupChanges.Add(new GroupChange(accessor, change.Item2));
                }
                else
                {
                    // A slot only counts when its Target key changed. A slot with any other key,
                    // or an element with no accessor at all, falls through to the logical
                    // connection check below.
                    var slot = accessor as IReadOnlySlot;
                    if (null != slot && change.Item2 == TargetKey)
                    {
                        slotChanges.Add(new SlotChange(slot));
                    }
                    else
                    {
                        // For example, an edge whose "Weight" key changed and whose connection
                        // type is set becomes a LogicalConnectionChange carrying "Weight"; an edge
                        // with no connection type is dropped.
                        var logicalConnection = ExtractLogicalConnectionFromChange(change, graphServices);
                        if (null != logicalConnection)
                        {
                            logicalConnectionChanges.Add(ExtractLogicalConnectionChangeFromChange(change, logicalConnection));
                        }
                    }
                }
            }

            // Every list created above is passed even when empty, along with the change reason;
            // the argument order has to match the GraphChangeSet constructor.
            return new GraphChangeSet(articleChanges,
                                      deviceChanges,
                                      addedArticles,
                                      addedDevices,
                                      removedArticles,
                                      removedDevices,
                                      addedNetworks,
                                      removedNetworks,
                                      networkChanges,
                                      articleContainerChanges,
                                      addedArticleContainers,
                                      removedArticleContainers,
                                      addedGroups,
                                      removedGroups,
                                      groupChanges,
                                      addedLogicalConnections,
                                      removedLogicalConnections,
                                      logicalConnectionChanges,
                                      slotChanges,
                                      changeReason);
        }

        /// <summary>
        /// Pairs the logical connection with the changed key, which is the property or dictionary
        /// key name from the record.
        /// </summary>
        private static LogicalConnectionChange ExtractLogicalConnectionChangeFromChange(
            Tuple<GraphElement, string> change, ILogicalConnection logicalConnection)
        {
            return new LogicalConnectionChange(logicalConnection, change.Item2);
        }

        /// <summary>
        /// Only a graph Edge qualifies. It is wrapped in a LogicalConnection, and the wrapper is
        /// returned only when it reports a connection type id other than Guid.Empty, so untyped
        /// edges are not treated as logical connections.
        /// </summary>
        private static ILogicalConnection ExtractLogicalConnectionFromChange(
            Tuple<GraphElement, string> change, IGraphAccessorServices graphServices)
        {
            Cyravex.Graph.Edge logicalConnectionEdge = change.Item1 as Cyravex.Graph.Edge;

            if (null == logicalConnectionEdge)
            {
                return null;
            }

            var logicalConnection = new LogicalConnection(logicalConnectionEdge, graphServices);
            if (Guid.Empty != logicalConnection.ConnectionTypeId)
            {
                return logicalConnection;
            }

            return null;
        }

        /// <summary>
        /// Tries the model types in a fixed order and wraps the first match in its read-only
        /// accessor; both extensible groups and projects come back as group accessors from
        /// GroupAccessorFactory. A null item, or an item of any other type, yields null, which is
        /// what FindParentFromChangeSet passes on when no parent is found.
        /// </summary>
        private static IReadOnlyAccessor ExtractAccessorFromChange(GraphElement item, IGraphAccessorServices graphServices)
        {
            var article = item as Article;
            if (article != null)
            {
                return new ReadOnlyArticleAccessor(graphServices, article);
            }

            var device = item as Device;
            if (device != null)
            {
                return new ReadOnlyDeviceAccessor(graphServices, device);
            }

            var network = item as Network;
            if (network != null)
            {
                return new ReadOnlyNetworkAccessor(graphServices, network);
            }

            var container = item as ArticleContainer;
            if (container != null)
            {
                return new ReadOnlyArticleContainerAccessor(graphServices, container);
            }

            var extensibleGroup = item as ExtensibleGroup;
            if (extensibleGroup != null)
            {
                return GroupAccessorFactory.ReadOnly(graphServices, extensibleGroup);
            }

            var project = item as Project;
            if (project != null)
            {
                return GroupAccessorFactory.ReadOnly(graphServices, project);
            }

            var slot = item as Slot;
            if (slot != null)
            {
                return new ReadOnlySlotAccessor(graphServices, slot);
            }

            return null;
        }

        /// <summary>
        /// Overload that ignores the key and wraps only the element.
        /// </summary>
        private static IReadOnlyAccessor ExtractAccessorFromChange(Tuple<GraphElement, string> change, IGraphAccessorServices graphServices)
        {
            return ExtractAccessorFromChange(change.Item1, graphServices);
        }

        /// <summary>
        /// Each record is a sequence whose first item is the changed element and whose second item
        /// describes the change. Records with fewer than two items, or with a first item that is
        /// not a GraphElement, are skipped. The final Distinct drops repeated pairs by tuple
        /// equality of element and key.
        /// </summary>
        internal static IEnumerable<Tuple<GraphElement, string>> ExtractDistinctChanges(IEnumerable<IEnumerable<object>> changeList)
        {
            var changes = new List<Tuple<GraphElement, string>>();
            foreach (var changeItem in changeList)
            {
                var listItems = changeItem.ToList();
                if (listItems.Count < 2)
                {
                    continue;
                }

                var graphElement = listItems[0] as GraphElement;
                if (null == graphElement)
                {
                    continue;
                }

                // The second item may take any of these shapes. The casts leave the non-matching
                // ones null or false, and the checks below take the first shape that applies.
                var changedEventParams = listItems[1] as ObjectChangedEventArgs;
                var changedPropEventParams = listItems[1] as NotifyCollectionChangedEventArgs;
                bool isChangedCollection = listItems[1] is NotifyCollectionChangedAction;

                // The as operator on a nullable struct unboxes a boxed KeyValuePair with string
                // key and object value, and gives null for anything else.
                var changedDictEventParams = listItems[1] as KeyValuePair<string, object>?;
                // Collection args may also arrive nested inside ObjectChangedEventArgs; the nested
                // args are used only when the second item was not collection args itself.
                if (changedPropEventParams == null && changedEventParams != null)
                {
                    changedPropEventParams = changedEventParams.NotifyCollectionChangedEventArgs;
                }
                // A property name wins over everything else in the record, even when nested
                // collection args are also present.
                var name = changedEventParams?.PropertyChangedEventArgs?.PropertyName;
                if (name != null)
                {
                    changes.Add(Tuple.Create(graphElement, name));
                    continue;
                }

                if (changedDictEventParams != null)
                {
                    changes.Add(Tuple.Create(graphElement, changedDictEventParams.Value.Key));
                    continue;
                }

                // For dictionary-style collection changes, added and removed entries are merged
                // and reduced to their distinct non-empty keys. For example, new items [("Color",
                // a)] and old items [("Color", b), ("", c)] produce the single pair (element,
                // "Color"). Entries that are not string-object pairs are ignored, and args with no
                // such entries add nothing.
                if (changedPropEventParams != null)
                {
                    var itemKeyValuePaircs = new List<KeyValuePair<string, object>>();
                    if (changedPropEventParams.NewItems != null)
                    {
                        var addedDictItems = changedPropEventParams.NewItems.OfType<KeyValuePair<string, object>>();
                        itemKeyValuePaircs.AddRange(addedDictItems);
                    }

                    if (changedPropEventParams.OldItems != null)
                    {
                        var removedDictItems = changedPropEventParams.OldItems.OfType<KeyValuePair<string, object>>();
                        itemKeyValuePaircs.AddRange(removedDictItems);
                    }

                    var dictEvents = itemKeyValuePaircs.Where(it => !string.IsNullOrEmpty(it.Key))
                                                       .Select(it => it.Key)
                                                       .Distinct();

                    foreach (var dictEvent in dictEvents)
                    {
                        changes.Add(Tuple.Create(graphElement, dictEvent));
                    }

                    continue;
                }

                // A bare collection action marks the element itself as created or removed;
                // Replace, Move and Reset add nothing.
                if (isChangedCollection)
                {
                    switch ((NotifyCollectionChangedAction)listItems[1])
                    {
                        case NotifyCollectionChangedAction.Add:
                        {
                            changes.Add(Tuple.Create(graphElement, ElementCreatedKey));
                            break;
                        }
                        case NotifyCollectionChangedAction.Remove:
                        {
                            changes.Add(Tuple.Create(graphElement, ElementRemovedKey));
                            break;
                        }
                    }
                }
            }
            // Distinct is lazy and is only enumerated by a caller's filter or by the ToList in
            // CreateChangeSet.
            return changes.Distinct();
        }

        /// <summary>
        /// Only a Connection whose target is a Network yields a change. The shared networkChanges
        /// list is passed through so that entries are reused across records.
        /// </summary>
        private static NetworkChange ExtractNetworkChangeFromChange(
            Tuple<GraphElement, string> change, IGraphAccessorServices graphServices, List<NetworkChange> networkChanges)
        {
            var connection = change.Item1 as Connection;
            if (null != connection)
            {
                var network = connection.Target as Network;
                if (null != network)
                {
                    return GetOrCreateNetworkChange(networkChanges, network, graphServices);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the item a network link attaches. For a Connection into a network, a device,
        /// article or article container source is used directly, and a network interface source is
        /// replaced by its parent article from the solution graph. For a model LogicalConnection
        /// the same rules apply, except that an article source is not recognized. An interface with
        /// no parent article, or any other source, gives null, so no Connect or Disconnect is
        /// recorded, although the caller has already created the network's entry by then.
        /// </summary>
        private static ReadOnlyAccessorBase ExtractNetworkItemFromChange(Tuple<GraphElement, string> change,
                                                           IGraphAccessorServices graphServices)
        {
            var connection = change.Item1 as Connection;
            if (null != connection)
            {
                if (connection.Target as Network != null)
                {
                    var networkDevice = connection.Source as Device;
                    if (null != networkDevice)
                    {
                        return new ReadOnlyDeviceAccessor(graphServices, networkDevice);
                    }
                    // The interface check and the article or container checks exclude each other,
                    // so an interface source never falls through to them.
                    var networkInterface = connection.Source as NetworkInterface;
                    if (null != networkInterface)
                    {
                        var networkArticle = graphServices.SolutionGraph.GetParent<Article>(networkInterface);
                        if (null != networkArticle)
                        {
                            return new ReadOnlyArticleAccessor(graphServices, networkArticle);
                        }
                    }
                    else
                    {
                        var networkArticle = connection.Source as Article;
                        if (null != networkArticle)
                        {
                            return new ReadOnlyArticleAccessor(graphServices, networkArticle);
                        }

                        var networkArticleContainer = connection.Source as ArticleContainer;
                        if (null != networkArticleContainer)
                        {
                            return new ReadOnlyArticleContainerAccessor(graphServices, networkArticleContainer);
                        }
                    }
                }
            }
            else
            {
                var logicalConnection = change.Item1 as Business.SelectionTool.Model.Network.LogicalConnection;
                if (null != logicalConnection)
                {
                    var networkDevice = logicalConnection.Source as Device;
                    if (null != networkDevice)
                    {
                        return new ReadOnlyDeviceAccessor(graphServices, networkDevice);
                    }
                    var networkInterface = logicalConnection.Source as NetworkInterface;
                    if (null != networkInterface)
                    {
                        var networkArticle = graphServices.SolutionGraph.GetParent<Article>(networkInterface);
                        if (null != networkArticle)
                        {
                            return new ReadOnlyArticleAccessor(graphServices, networkArticle);
                        }
                    }
                    else
                    {
                        var networkArticleContainer = logicalConnection.Source as ArticleContainer;
                        if (null != networkArticleContainer)
                        {
                            return new ReadOnlyArticleContainerAccessor(graphServices, networkArticleContainer);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches only removal records for an IdentifiableAssociation whose target id equals the
        /// removed item's id, and takes that association's source as the parent. For example,
        /// removing an article under a device produces records for the device-to-article
        /// association and for the article; the association's source, the device, becomes the
        /// parent.
        /// </summary>
        private static IReadOnlyAccessor FindParentFromChangeSet(
            IReadOnlyAccessor changedItem, IEnumerable<Tuple<GraphElement, string>> changeList, IGraphAccessorServices graphServices)
        {
            var parentChanges = changeList.Where(c => c.Item2 == ElementRemovedKey);
            var parentChange = parentChanges.FirstOrDefault(c => (c.Item1 as IdentifiableAssociation)?.Target?.Id == changedItem.Id);
            var parent = (parentChange?.Item1 as IdentifiableAssociation)?.Source as GraphElement;

            // Without a matching association, the parent is the first Device anywhere in the list,
            // whatever its key. If an association matched but its source is not a GraphElement,
            // the parent stays null and no fallback runs.
            if (parentChange == null)
            {
                parent = FindParentByChangeList(changeList);
            }

            // A null parent yields a null accessor, which the removal constructors receive as is.
            return ExtractAccessorFromChange(parent, graphServices);
        }

        private static GraphElement FindParentByChangeList(IEnumerable<Tuple<GraphElement, string>> changeList)
        {
            // Looks at every record regardless of key, so a device that only had a property change
            // can still be picked.
            var device = changeList.FirstOrDefault(c => c.Item1 is Device)?.Item1;
            return device;
        }

        /// <summary>
        /// Returns null when sender is not a List of object sequences; otherwise every change in
        /// the batch is used.
        /// </summary>
        public static GraphChangeSet GetChangeSet(object sender, string contextName)
        {
            var changeList = sender as List<IEnumerable<object>>;
            if (null == changeList)
            {
                return null;
            }
            var changeReason = GetChangeReason(contextName);
            var distinctChanges = ExtractDistinctChanges(changeList);

            return CreateChangeSet(distinctChanges, changeReason);
        }

        /// <summary>
        /// Compares the exact context name. Undo and UndoWithRedoClear both count as Undo, and any
        /// other name, null included, counts as a user action.
        /// </summary>
        private static GraphChangeReason GetChangeReason(string contextName)
        {
            switch (contextName)
            {
                case "Undo":
                case "UndoWithRedoClear":
                    return GraphChangeReason.Undo;
                case "Redo":
                    return GraphChangeReason.Redo;
                case "FileNew.CreateDefaultSolutionValues":
                    return GraphChangeReason.FileNew;
                case "FileOpen":
                    return GraphChangeReason.FileOpen;
                default:
                    return GraphChangeReason.UserAction;
            }
        }

        /// <summary>
        /// Works like the unfiltered overload, but a non-null project keeps only changes whose
        /// element belongs to it; a null project keeps all changes.
        /// </summary>
        public static GraphChangeSet GetChangeSet(object sender, string contextName, Project group)
        {
            var changeList = sender as List<IEnumerable<object>>;
            if (null == changeList)
            {
                return null;
            }
            var changeReason = GetChangeReason(contextName);
            var changes = ExtractDistinctChanges(changeList);
            if (null != group)
            {
                // The solution graph comes from the service locator here even when GraphServices
                // is set. The Where is lazy and runs when CreateChangeSet materializes the list.
                var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
                changes = changes.Where(change => IsChildOfGroup(graph, change.Item1, group));
            }

            return CreateChangeSet(changes, changeReason);
        }

        /// <summary>
        /// Device counterpart of the project overload, filtering with IsChildOfDevice; a null
        /// device keeps all changes.
        /// </summary>
        public static GraphChangeSet GetChangeSet(object sender, string contextName, Device device)
        {
            var changeList = sender as List<IEnumerable<object>>;
            if (null == changeList)
            {
                return null;
            }
            var changeReason = GetChangeReason(contextName);
            var changes = ExtractDistinctChanges(changeList);
            if (null != device)
            {
                var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
                changes = changes.Where(change => IsChildOfDevice(graph, change.Item1, device));
            }

            return CreateChangeSet(changes, changeReason);
        }

        /// <summary>
        /// Reuses the entry whose wrapped network equals the given one by ==, otherwise creates and
        /// appends a new one. The cast relies on every entry holding a ReadOnlyNetworkAccessor,
        /// which holds because this method is the only place entries are added to the list.
        /// </summary>
        private static NetworkChange GetOrCreateNetworkChange(List<NetworkChange> changes,
                                                               Network network,
                                                               IGraphAccessorServices graphServices)
        {
            var change = changes.FirstOrDefault(c => network == ((ReadOnlyNetworkAccessor)c.Network).Network);
            if (null == change)
            {
                change = new NetworkChange(new ReadOnlyNetworkAccessor(graphServices, network));
                changes.Add(change);
            }
            return change;
        }

        /// <summary>
        /// The device itself matches. An association is attributed by its source, which must be a
        /// model Identifiable because the cast is explicit. Other elements are looked up directly,
        /// and an element that is neither an association with a source nor an Identifiable is
        /// excluded.
        /// </summary>
        private static bool IsChildOfDevice(ISolutionGraph solutionGraph, GraphElement element, Device device)
        {
            if (element == device)
            {
                return true;
            }

            var association = element as IdentifiableAssociation;
            //  Check source of association if possible (solution intern element)
            if (association?.Source != null)
            {
                return solutionGraph.GetDevice((Business.SelectionTool.Model.Identifiable)association.Source) == device;
            }
            //  Use identifiable for graph element
            var identifiable = element as Business.SelectionTool.Model.Identifiable;
            return null != identifiable && solutionGraph.GetDevice(identifiable) == device;
        }

        /// <summary>
        /// Project counterpart of IsChildOfDevice: the same three steps, using the solution graph's
        /// project lookup instead of its device lookup.
        /// </summary>
        private static bool IsChildOfGroup(ISolutionGraph solutionGraph, GraphElement element, Project group)
        {
            if (element == group)
            {
                return true;
            }

            var association = element as IdentifiableAssociation;
            //  Check source of association if possible (solution intern element)
            if (association?.Source != null)
            {
                return solutionGraph.GetProject((Business.SelectionTool.Model.Identifiable)association.Source) == group;
            }
            //  Use identifiable for graph element
            var identifiable = element as Business.SelectionTool.Model.Identifiable;
            return null != identifiable && solutionGraph.GetProject(identifiable) == group;
        }
    }
}
