/*
 * Wraps a Device node of the solution graph with write operations: creating articles and article
 * containers under it, connecting it to networks, removing children and keeping per-article order
 * deltas. Accessor arguments are cast back to graph nodes, changes go through
 * GraphServices.SolutionGraph, the device's own methods or helpers, and resulting nodes are
 * returned as new accessors. Besides the services and an article accessor factory, the instance
 * keeps a device modifier that is created on the first SetProperty(PropertyInfo) call and reused
 * afterwards.
 */
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using INetworkInterface = Cyravex.Plugin.INetworkInterface;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class DeviceAccessor : ReadOnlyDeviceAccessor, IDevice
    {
        /// <summary>
        /// Used only by SetProperty(PropertyInfo) to obtain the device modifier; other members go
        /// through the base's GraphServices.
        /// </summary>
        private readonly IGraphAccessorServices _graphServices;
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        /// <summary>
        /// Null until the first SetProperty(PropertyInfo) call, then reused for the lifetime of
        /// this accessor.
        /// </summary>
        private IDeviceModifier _deviceModifier;

        public DeviceAccessor(IGraphAccessorServices graphServices, Device device)
            : base(graphServices, device)
        {
            _graphServices = graphServices;
            _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
        }

        public bool IsOrderable
        {
            // Orderability is stored inverted: a device without the NotOrderable key counts as
            // orderable. For that reason the setter removes the key for true instead of storing
            // false.
            get => !Device.GetKeyValueAsBool("NotOrderable");
            set
            {
                if (value)
                {
                    Device.RemoveProperty("NotOrderable");
                }
                else
                {
                    Device.SetProperty("NotOrderable", true);
                }

            }
        }

        private IArticle CreateArticleInternal(string mlfb, bool isForeignArticle)
        {
            if (string.IsNullOrEmpty(mlfb))
                throw new ArgumentException("Invalid MLFB", nameof(mlfb));

            // The article inherits the device's IsOrder flag rather than always being an order
            // article.
            var article = new Article(mlfb) { IsOrder = Device.IsOrder };

            if (isForeignArticle)
            {
                article.SetProperty("IsForeignArticle", true);
            }

            Device.Add(article, GraphServices.SolutionGraph);
            // Runs after the article is attached to the device, assigning its network interfaces
            // and ports from the product service.
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, GraphServices.SolutionGraph, GraphServices.ProductService);
            return _articleAccessorFactory.GetArticleAccessor(article);
        }

        public void ConnectTo(IReadOnlyNetwork network, ConnectionType connectionType)
        {
            NetworkConnectionHelper.ConnectTo(Device, network, GraphServices, connectionType);
        }

        public IArticle CreateArticle(string mlfb)
        {
            return CreateArticleInternal(mlfb, false);
        }

        public IArticleContainer CreateContainer(string containerType)
        {
            if (string.IsNullOrEmpty(containerType))
                throw new ArgumentException(nameof(containerType));

            ArticleContainer container = Device.CreateArticleContainer(GraphServices.SolutionGraph, containerType);

            return new ArticleContainerAccessor(GraphServices, container);
        }

        public IArticle CreateForeignArticle(string mlfb)
        {
            return CreateArticleInternal(mlfb, true);
        }

        public INetwork CreateNetworkAndConnect(string name, NetworkType type, ConnectionType connectionType)
        {
            return NetworkConnectionHelper.CreateNetworkAndConnect(Device, name, type, GraphServices, connectionType);
        }

        public void DisconnectFrom(IReadOnlyNetwork network)
        {
            NetworkConnectionHelper.DisconnectFrom(Device, network, GraphServices);
        }

        IEnumerable<IArticle> IDevice.GetArticles()
        {
            // Returns the unplugged, order-only subset; GetAllArticles below uses the query for
            // all articles.
            return Device.GetArticlesUnpluggedWithOrderOnly(GraphServices.SolutionGraph)
                         .Select(_articleAccessorFactory.GetArticleAccessor);
        }

        IEnumerable<IArticle> IDevice.GetAllArticles()
        {
            return Device.GetArticlesAllWithOrderOnly(GraphServices.SolutionGraph)
                         .Select(_articleAccessorFactory.GetArticleAccessor);
        }

        public IEnumerable<IArticleContainer> GetConnectedArticleContainers()
        {
            // Matches the edge that ArticleContainerAccessor.Connect(IReadOnlyDevice) adds:
            // Inverse aggregation, with the container as source and this device as target.
            return GraphServices.SolutionGraph.GetIncomingEdges(Device, AggregationType.Inverse).OfType<Connection>()
                                .Where(connection => connection.Source is ArticleContainer).Select(c => new ArticleContainerAccessor(GraphServices, (ArticleContainer)c.Source));
        }

        IEnumerable<INetwork> INetworkConnectable.GetConnectedNetworks(bool directlyConnectedOnly)
        {
            return NetworkConnectionHelper.GetConnectedNetworks(Device, directlyConnectedOnly, GraphServices);
        }

        IEnumerable<IArticleContainer> IDevice.GetContainers()
        {
            return GraphServices.SolutionGraph.GetDirectChildren<ArticleContainer>(Device).Select(c => new ArticleContainerAccessor(GraphServices, c));
        }

        IGroup IDevice.GetGroup()
        {
            // The group is the device's Project parent, wrapped writable. The result is null when
            // there is none.
            Project device = GraphServices.SolutionGraph.GetParent<Project>(Device);
            if (device != null)
            {
                return GroupAccessorFactory.Writable(GraphServices, device);
            }

            return null;
        }

        IEnumerable<INetworkInterface> IDevice.GetNetworkInterfaces()
        {
            // Collects interfaces from every article the all-articles query returns and flattens
            // them into one sequence.
            return Device.GetArticlesAllWithOrderOnly(GraphServices.SolutionGraph)
                         .SelectMany(a => a.GetNetworkInterfaces(GraphServices.SolutionGraph))
                         .Select(ni => new NetworkInterfaceAccessor(GraphServices, ni));
        }

        public void Remove(params IReadOnlyArticle[] articles)
        {
            if (articles == null || articles.Any(a => a == null))
                throw new ArgumentNullException(nameof(articles));

            GraphServices.SolutionGraph.Remove(articles.Cast<ReadOnlyArticleAccessor>().Select(a => a.Article));
        }

        public void Remove(params IReadOnlyArticleContainer[] containers)
        {
            // Same null rules as the article overload: a null array or any null element throws
            // before removal.
            if (containers == null || containers.Any(a => a == null))
                throw new ArgumentNullException(nameof(containers));

            GraphServices.SolutionGraph.Remove(containers.Cast<ReadOnlyArticleContainerAccessor>().Select(a => a.Container));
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

        public void AddOrderDelta(IReadOnlyArticle article, int delta)
        {
            // A zero delta returns early, so no delta node is created that would only be removed
            // again.
            if (delta == 0)
            {
                return;
            }

            // The article is looked up again by Id, so it must be present in this graph.
            var a = GraphServices.SolutionGraph.GetIdentifiable<Article>(article.Id);
            var mlfb = new Mlfb(a, GraphServices.ProductService);
            // An order delta is identified by the order number together with the UId string of the
            // article's Mlfb. Only the first match is used.
            var orderDelta = GraphServices.SolutionGraph.GetOrderDeltas(Device).FirstOrDefault(od => od.Mlfb == mlfb.OrderNumber && od.EcString == mlfb.GetUId());
            if (orderDelta == null)
            {
                // When no delta exists yet, a new one is created and attached to the device before
                // the delta is applied.
                orderDelta = SolutionFactory.CreateOrderDelta(mlfb.OrderNumber);
                orderDelta.EcString = mlfb.GetUId();
                Device.Add(orderDelta, GraphServices.SolutionGraph);
            }

            // For example, Number 2 with delta -2 gives 0, so IsOrder becomes false and the node
            // is removed. Number 1 with delta -3 gives -2, which is kept with IsOrder true.
            orderDelta.Number += delta;
            orderDelta.IsOrder = orderDelta.Number != 0;
            if (orderDelta.Number == 0)
            {
                GraphServices.SolutionGraph.Remove(orderDelta);
            }
        }

        /// <summary>
        /// Deletes the whole matching delta whatever its Number, and does nothing when no delta
        /// matches.
        /// </summary>
        public void RemoveOrderDelta(IReadOnlyArticle article)
        {
            var a = GraphServices.SolutionGraph.GetIdentifiable<Article>(article.Id);
            var mlfb = new Mlfb(a, GraphServices.ProductService);
            // This lookup compares against mlfb.OrderNumber, as AddOrderDelta does.
            var orderDelta = GraphServices.SolutionGraph.GetOrderDeltas(Device).FirstOrDefault(od => od.Mlfb == mlfb.OrderNumber && od.EcString == mlfb.GetUId());
            if (orderDelta != null)
            {
                GraphServices.SolutionGraph.Remove(orderDelta);
            }
        }

        public void SetProperty(PropertyInfo propertyInfo)
        {
            // Obtained once from the device factory service for this device and graph; later calls
            // reuse it.
            if (_deviceModifier == null)
            {
                _deviceModifier = _graphServices.DeviceFactoryService.GetDeviceModifier(_graphServices.SolutionGraph, Device);
            }

            _deviceModifier.SetProperty((IPropertyInfo)propertyInfo);
        }
    }
}
