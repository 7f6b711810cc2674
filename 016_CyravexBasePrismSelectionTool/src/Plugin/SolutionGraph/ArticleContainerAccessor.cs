/*
 * Wraps an ArticleContainer node of the solution graph and adds write operations on top of the
 * read-only base: creating articles and child containers, connecting to devices, other containers
 * and networks, and removing articles. Each method unwraps accessor arguments into graph nodes by
 * casting them to the read-only accessor types. It then applies the change through
 * GraphServices.SolutionGraph or a helper and wraps any resulting nodes in new accessor objects.
 * The only state this class adds is the article accessor factory, so repeated queries return fresh
 * accessors over the same nodes.
 */
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ArticleContainerAccessor : ReadOnlyArticleContainerAccessor, IArticleContainer, IReadOnlyNetworkConnectable
    {
        /// <summary>
        /// Built once from the same graph services and used to turn created or enumerated Article
        /// nodes into IArticle accessors.
        /// </summary>
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        public ArticleContainerAccessor(
            IGraphAccessorServices graphServices,
            ArticleContainer container)
            : base(graphServices, container)
        {
            _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
        }

        /// <summary>
        /// Shared by CreateArticle and CreateForeignArticle. Articles made here always get IsOrder
        /// true, whereas DeviceAccessor copies the device's own flag.
        /// </summary>
        private IArticle CreateArticleInternal(string mlfb, bool isForeignArticle)
        {
            if (string.IsNullOrEmpty(mlfb))
                throw new ArgumentException("Invalid MLFB", nameof(mlfb));

            var article = new Article(mlfb) { IsOrder = true };

            if (isForeignArticle)
            {
                // The foreign marker is stored only when true, so ordinary articles carry no such
                // key at all.
                article.SetProperty("IsForeignArticle", true);
            }

            // The article is attached under this container before it is wrapped, so the returned
            // accessor refers to a node that is already in the graph.
            ArticleContainerHelper.AddArticles(GraphServices.SolutionGraph, Container, new[] { article });
            return _articleAccessorFactory.GetArticleAccessor(article);
        }

        public void Connect(IReadOnlyDevice device)
        {
            // The cast throws InvalidCastException unless the argument is a ReadOnlyDeviceAccessor
            // or a subclass such as DeviceAccessor.
            var dev = ((ReadOnlyDeviceAccessor)device).Device;
            // The edge runs from this container (source) to the device (target) with Inverse
            // aggregation. DeviceAccessor.GetConnectedArticleContainers reads exactly such
            // incoming Inverse edges on the device.
            var connection = new Connection { Aggregation = AggregationType.Inverse };

            ConnectionHelper.Add(GraphServices.SolutionGraph, connection, Container, dev);
        }

        public void Connect(IReadOnlyArticleContainer articleContainer)
        {
            var destination = ((ReadOnlyArticleContainerAccessor)articleContainer).Container;

            // Compares the unwrapped nodes, so two different accessors over this same container
            // are also rejected. Repeated connections to another container are not checked.
            if (destination == Container)
            {
                throw new InvalidOperationException("Cannot connect an ArticleContainer to itself");
            }
            var connection = new Connection { Aggregation = AggregationType.Inverse };

            ConnectionHelper.Add(GraphServices.SolutionGraph, connection, Container, destination);
        }

        public void ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType)
        {
            NetworkConnectionHelper.ConnectTo(Container, network, GraphServices, connectionType);
        }

        public IArticle CreateArticle(string mlfb)
        {
            return CreateArticleInternal(mlfb, false);
        }

        /// <summary>
        /// A count of 0 or less is rejected. Otherwise each repetition goes through CreateArticle,
        /// so count 3 yields three separately added articles with the same MLFB.
        /// </summary>
        public IEnumerable<IArticle> CreateArticles(string mlfb, int count)
        {
            if (count < 1)
                throw new ArgumentOutOfRangeException(nameof(count));

            // ToList forces the articles to be created now; a lazy sequence would add new articles
            // to the graph every time it was enumerated.
            var articles = Enumerable.Repeat(mlfb, count).Select(CreateArticle).ToList();

            return articles;
        }

        public IArticleContainer CreateContainer(string containerType)
        {
            if (string.IsNullOrEmpty(containerType))
                throw new ArgumentException(nameof(containerType));

            ArticleContainer container = ArticleContainerHelper.CreateArticleContainer(GraphServices.SolutionGraph, Container, containerType);

            return new ArticleContainerAccessor(GraphServices, container);
        }

        public IArticle CreateForeignArticle(string mlfb)
        {
            return CreateArticleInternal(mlfb, true);
        }

        public INetwork CreateNetworkAndConnect(string name, NetworkType type, ConnectionType connectionType)
        {
            return NetworkConnectionHelper.CreateNetworkAndConnect(Container, name, type, GraphServices, connectionType);
        }

        public void Disconnect(params IReadOnlyDevice[] devices)
        {
            foreach (var d in devices)
            {
                var dev = ((ReadOnlyDeviceAccessor)d).Device;

                // Among all incoming edges of the device, keeps only Connections from this
                // container, so links from other containers stay. ToArray fixes the set before the
                // graph is changed.
                var connectionsToDeviceArticleContainer = GraphServices.SolutionGraph.GetIncomingEdges(dev, AggregationType.All)
                                                                                                            .OfType<Connection>()
                                                                                                            .Where(connection =>
                                                                                                                   connection.Source == Container
                                                                                                                   && connection.Target == dev);
                ConnectionHelper.Remove(GraphServices.SolutionGraph, connectionsToDeviceArticleContainer.ToArray());
            }
        }

        public void DisconnectFrom(IReadOnlyNetwork network)
        {
            NetworkConnectionHelper.DisconnectFrom(Container, network, GraphServices);
        }

        IEnumerable<IArticle> IArticleContainer.GetArticles()
        {
            return ArticleContainerHelper.GetArticles<Article>(GraphServices.SolutionGraph, Container)
                               .Select(_articleAccessorFactory.GetArticleAccessor);
        }

        public IEnumerable<IArticleContainer> GetConnectedArticleContainers()
        {
            // Links in both directions are included; a container connected both ways appears
            // twice, since Concat does not remove duplicates.
            var containersIn = GetIncoming<ArticleContainer>(Container);
            var containersOut = GetOutgoing<ArticleContainer>(Container);

            return containersIn.Concat(containersOut).Select(c => new ArticleContainerAccessor(GraphServices, c));
        }

        public IEnumerable<IDevice> GetConnectedDevices()
        {
            // Only outgoing edges, which is the direction Connect(IReadOnlyDevice) creates.
            return GetOutgoing<Device>(Container)
                .Select(device => new DeviceAccessor(GraphServices, device));
        }

        IEnumerable<INetwork> INetworkConnectable.GetConnectedNetworks(bool directlyConnectedOnly)
        {
            return NetworkConnectionHelper.GetConnectedNetworks(Container, directlyConnectedOnly, GraphServices);
        }

        IDevice IArticleContainer.GetDevice()
        {
            // Returns null when the container has no Device parent.
            Device device = GraphServices.SolutionGraph.GetParent<Device>(Container);
            if (device != null)
            {
                return new DeviceAccessor(GraphServices, device);
            }

            return null;
        }

        public IExtensibleGroup GetGroup()
        {
            ExtensibleGroup group = GraphServices.SolutionGraph.GetParent<ExtensibleGroup>(Container);
            if (group != null)
            {
                return new ExtensibleGroupAccessor(GraphServices, group);
            }
            return null;
        }

        public void Remove(params IReadOnlyArticle[] articles)
        {
            // A null array or any null element throws before anything is removed.
            if (articles == null || articles.Any(a => a == null))
                throw new ArgumentNullException(nameof(articles));

            GraphServices.SolutionGraph.Remove(articles.Cast<ReadOnlyArticleAccessor>().Select(a => a.Article));
        }

        public void RemoveProperty(string key)
        {
            Properties.RemoveProperty(key);
        }

        public void SetProperty(string key, string value)
        {
            Properties.SetProperty(key, value);
        }

        public void SetName(string name)
        {
            Name = name;
        }

        public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type)
        {
            return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
        }
    }
}
