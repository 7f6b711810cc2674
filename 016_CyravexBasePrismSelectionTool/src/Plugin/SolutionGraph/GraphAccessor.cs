/*
 * Gives plugins write access to the solution graph on top of the read-only accessor it extends. Id
 * lookups and enumerations wrap graph entities in writable accessors, the GetWriter overloads turn
 * read-only accessors into writable ones over the same entity, and Copy, Move, CreateNetwork and
 * Remove change the graph itself. All of these go through the inherited Graph and GraphServices.
 * Lookups return null when no entity of the requested type carries the id. Enumerations are lazy
 * Select queries, so each pass builds new accessor objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Plugin;
using INetworkInterface = Cyravex.Plugin.INetworkInterface;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

    internal class GraphAccessor : ReadOnlyGraphAccessor, IGraph
    {
        /// <summary>
        /// Shared by every article lookup and article GetWriter call, so the factory alone decides
        /// which article accessor type is returned.
        /// </summary>
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        internal GraphAccessor(IGraphAccessorServices graphServices, ISolutionGraph graph) : base(graphServices, graph)
        {
            _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
        }

        /// <summary>
        /// Takes the element's node and the subgraph reachable through its outgoing edges, then
        /// clones it through ICloneable. A graph that is not ICloneable or not an ISolutionGraph
        /// throws InvalidCastException here.
        /// </summary>
        private Cyravex.Graph.IGraph CloneSubGraph(IReadOnlyAccessor element)
        {
            var elementGraphNode = Graph.GetIdentifiable<Identifiable>(element.Id);

            // die Identifables immer durch neue Instanzen ersetzen
            var clonedSubGraph = (ISolutionGraph)((ICloneable)Graph.CreateSubGraphFromOutgoingEdges(elementGraphNode)).Clone();

            CloneGraphHelper.RepairGraphAfterClone(clonedSubGraph);
            return clonedSubGraph;
        }

        /// <summary>
        /// Places a clone of the element and its outgoing subgraph under the target group. The
        /// original element stays where it was.
        /// </summary>
        public void Copy(IReadOnlyAccessor element, IReadOnlyGroup target)
        {
            var targetItem = Graph.GetIdentifiable<Identifiable>(target.Id);

            var clonedSubGraph = CloneSubGraph(element);

            var strategy = new SolutionGraphInsertStrategy(Graph, null); // ohne state machine client
            // Insert's result is enumerated with ToList and then discarded; if Insert is an
            // iterator, its work only runs when the sequence is enumerated.
            strategy.Insert(clonedSubGraph.Yield(), targetItem).ToList();
        }

        /// <summary>
        /// Creates the network in the local graph with the type's Id, invariant culture and the
        /// product service. The name is set only after creation, and the new entity is returned
        /// wrapped in a writable accessor.
        /// </summary>
        public INetwork CreateNetwork(string name, NetworkType type)
        {
            var network = NetworkHelper.CreateNetworkInLocalGraph(Graph, type.Id, CultureInfo.InvariantCulture, GraphServices.ProductService);
            network.Name = name;

            return new NetworkAccessor(GraphServices, network);
        }

        /// <summary>
        /// These explicit implementations are only reachable through an IGraph reference, not
        /// through a GraphAccessor variable.
        /// </summary>
        IArticle IGraph.GetArticle(string id)
        {
            var dataInterfaceArticle = Graph.GetIdentifiable<Business.SelectionTool.Model.Article>(id);
            return dataInterfaceArticle != null ? _articleAccessorFactory.GetArticleAccessor(dataInterfaceArticle) : null;
        }

        IArticleContainer IGraph.GetArticleContainer(string id)
        {
            var container = Graph.GetIdentifiable<ArticleContainer>(id);
            return container != null ? new ArticleContainerAccessor(GraphServices, container) : null;
        }

        IEnumerable<IArticleContainer> IGraph.GetArticleContainers()
        {
            return Graph.GetIdentifiables<ArticleContainer>().Select(ac => new ArticleContainerAccessor(GraphServices, ac));
        }

        IEnumerable<IArticle> IGraph.GetArticles()
        {
            return Graph.GetIdentifiables<Business.SelectionTool.Model.Article>().Select(_articleAccessorFactory.GetArticleAccessor);
        }

        IDevice IGraph.GetDevice(string id)
        {
            var device = Graph.GetIdentifiable<Device>(id);
            return device != null ? new DeviceAccessor(GraphServices, device) : null;
        }

        IEnumerable<IDevice> IGraph.GetDevices()
        {
            return Graph.GetIdentifiables<Device>().Select(d => new DeviceAccessor(GraphServices, d));
        }

        IExtensibleGroup IGraph.GetExtensibleGroup(string id)
        {
            var eGroup = Graph.GetIdentifiable<Business.SelectionTool.Model.ExtensibleGroup>(id);

            return eGroup != null ? new ExtensibleGroupAccessor(GraphServices, eGroup) : null;
        }

        /// <summary>
        /// Matches each group's GroupTypeId against type.InternalId, so a type that no group uses
        /// yields an empty sequence rather than null.
        /// </summary>
        IEnumerable<IExtensibleGroup> IGraph.GetExtensibleGroups(ExtensibleGroupType type)
        {
            return Graph
                .GetIdentifiables<Business.SelectionTool.Model.ExtensibleGroup>()
                .Where(eg => eg.GroupTypeId == type.InternalId)
                .Select(eg => new ExtensibleGroupAccessor(GraphServices, eg));
        }

        /// <summary>
        /// Groups are Project entities; an id that belongs to some other kind of entity gives null.
        /// </summary>
        IGroup IGraph.GetGroup(string id)
        {
            var project = Graph.GetIdentifiable<Project>(id);

            if (project != null)
            {
                return GroupAccessorFactory.Writable(GraphServices, project);
            }

            return null;
        }

        IEnumerable<IGroup> IGraph.GetGroups()
        {
            return Graph.GetIdentifiables<Project>().Select(p => GroupAccessorFactory.Writable(GraphServices, p));
        }

        INetwork IGraph.GetNetwork(string id)
        {
            var network = Graph.GetIdentifiable<Business.SelectionTool.Model.Network.Network>(id);

            return network != null ? new NetworkAccessor(GraphServices, network) : null;
        }

        INetworkInterface IGraph.GetNetworkInterface(string id)
        {
            var networkInterface = Graph.GetIdentifiable<Business.SelectionTool.Model.Network.NetworkInterface>(id);
            return networkInterface != null ? new NetworkInterfaceAccessor(GraphServices, networkInterface) : null;
        }

        IEnumerable<INetwork> IGraph.GetNetworks()
        {
            return Graph.GetIdentifiables<Business.SelectionTool.Model.Network.Network>().Select(n => new NetworkAccessor(GraphServices, n));
        }

        /// <summary>
        /// Returns the graph's solution as a writable group, or null when the graph has no
        /// solution.
        /// </summary>
        IGroup IGraph.GetProject()
        {
            var project = Graph.GetSolution();
            if (project == null)
            {
                return null;
            }

            return GroupAccessorFactory.Writable(GraphServices, project);
        }

        /// <summary>
        /// Each GetWriter overload rejects null with ArgumentNullException and casts the reader to
        /// its concrete read-only accessor class. A reader of any other implementation throws
        /// InvalidCastException. The writer wraps the same entity object the reader held.
        /// </summary>
        public IArticle GetWriter(IReadOnlyArticle article)
        {
            ArgumentNullException.ThrowIfNull(article, nameof(article));

            var readOnlyArticle = (ReadOnlyArticleAccessor)article;
            return _articleAccessorFactory.GetArticleAccessor(readOnlyArticle.Article);
        }

        public ISlot GetWriter(IReadOnlySlot slot)
        {
            ArgumentNullException.ThrowIfNull(slot, nameof(slot));

            var readOnlySlot = (ReadOnlySlotAccessor)slot;
            return new SlotAccessor(GraphServices, readOnlySlot.Slot);
        }

        /// <summary>
        /// The cast targets the IReadOnlyGroupImplementation interface rather than one class, so
        /// any group reader that implements it is accepted.
        /// </summary>
        public IGroup GetWriter(IReadOnlyGroup group)
        {
            ArgumentNullException.ThrowIfNull(group, nameof(group));

            var groupImpl = (IReadOnlyGroupImplementation)group;
            return GroupAccessorFactory.Writable(GraphServices, groupImpl.Project);
        }

        public IArticleContainer GetWriter(IReadOnlyArticleContainer articleContainer)
        {
            ArgumentNullException.ThrowIfNull(articleContainer, nameof(articleContainer));

            var readOnlyArticleContainer = (ReadOnlyArticleContainerAccessor)articleContainer;
            return new ArticleContainerAccessor(GraphServices, readOnlyArticleContainer.Container);
        }

        public IExtensibleGroup GetWriter(IReadOnlyExtensibleGroup group)
        {
            ArgumentNullException.ThrowIfNull(group, nameof(group));

            var groupImpl = (IReadOnlyExtensibleGroupImplementation)group;
            return new ExtensibleGroupAccessor(GraphServices, groupImpl.ExtensibleGroup);
        }

        public IDevice GetWriter(IReadOnlyDevice device)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));

            var readOnlyDevice = (ReadOnlyDeviceAccessor)device;
            return new DeviceAccessor(GraphServices, readOnlyDevice.Device);
        }

        public INetwork GetWriter(IReadOnlyNetwork network)
        {
            ArgumentNullException.ThrowIfNull(network, nameof(network));

            var readOnlyNetwork = (ReadOnlyNetworkAccessor)network;
            return new NetworkAccessor(GraphServices, readOnlyNetwork.Network);
        }

        public INetworkInterface GetWriter(IReadOnlyNetworkInterface networkInterface)
        {
            ArgumentNullException.ThrowIfNull(networkInterface, nameof(networkInterface));

            var readOnlyNetworkInterface = (ReadOnlyNetworkInterfaceAccessor)networkInterface;
            return new NetworkInterfaceAccessor(GraphServices, readOnlyNetworkInterface.NetworkInterface);
        }

        /// <summary>
        /// Re-attaches the element instead of copying it. For each association edge between the
        /// element's current parent and the element, the endpoint that is the parent is redirected
        /// to the target. For example, an edge parent→element becomes target→element, and
        /// element→parent becomes element→target. The edges are changed in place and no node is
        /// cloned.
        /// </summary>
        public void Move(IReadOnlyAccessor element, IReadOnlyGroup target)
        {
            var node = Graph.GetIdentifiable<Identifiable>(element.Id);
            var parent = Graph.GetParent(node);
            var targetNode = Graph.GetIdentifiable<Identifiable>(target.Id);

            foreach (var edge in Graph.GetAssociations(parent, node))
            {
                if (edge.Target.Id == parent.Id)
                {
                    edge.Target = targetNode;
                }

                if (edge.Source.Id == parent.Id)
                {
                    edge.Source = targetNode;
                }
            }
        }

        /// <summary>
        /// A null array or any null entry throws before anything is removed. Entries that are not
        /// ReadOnlyNetworkAccessor are skipped by OfType and stay in the graph.
        /// </summary>
        public void Remove(params IReadOnlyNetwork[] networks)
        {
            if (networks == null || networks.Any(d => d == null))
            {
                throw new ArgumentNullException(nameof(networks));
            }

            // This query is lazy; it is evaluated only when SolutionGraph.Remove enumerates it.
            var internalNetworks = networks.OfType<ReadOnlyNetworkAccessor>().Select(n => n.Network);
            GraphServices.SolutionGraph.Remove(internalNetworks);
        }

        /// <summary>
        /// Same checks as the network overload: null input throws first, and readers of other types
        /// are silently left out.
        /// </summary>
        public void Remove(params IReadOnlyDevice[] devices)
        {
            if (devices == null || devices.Any(d => d == null))
            {
                throw new ArgumentNullException(nameof(devices));
            }

            var internalDevices = devices.OfType<ReadOnlyDeviceAccessor>().Select(d => d.Device);
            GraphServices.SolutionGraph.Remove(internalDevices);
        }

        public void Remove(params IReadOnlyGroup[] groups)
        {
            if (groups == null || groups.Any(d => d == null))
            {
                throw new ArgumentNullException(nameof(groups));
            }

            // Groups are matched through the implementation interface, so any reader exposing a
            // Project is removed.
            var internalProjects = groups.OfType<IReadOnlyGroupImplementation>().Select(g => g.Project);
            GraphServices.SolutionGraph.Remove(internalProjects);
        }
    }
