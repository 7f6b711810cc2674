/*
 * Connects and disconnects networks to articles, network interfaces and other identifiables inside
 * the solution graph, and lists which networks an object reaches. An article that already has a
 * network interface of a compatible type is joined through that interface. A network interface is
 * joined directly. Any other object gets a plain Connection edge from the object to the network.
 * The listing walks the object, its contained articles and its parent device or container,
 * gathering interface-based networks and outgoing network edges, and wraps each result in an
 * accessor bound to the caller's graph services.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    /// <summary>
    /// A helper for connecting and disconnecting Networks to something else.
    /// </summary>
    internal static class NetworkConnectionHelper
    {
        /// <summary>
        /// Picks a join strategy in order: the article's first compatible interface, then the
        /// object itself if it is a NetworkInterface, then a plain edge. Each of the first two
        /// returns early, so at most one link is made per call.
        /// </summary>
        internal static void ConnectTo(Identifiable obj, Network network, IGraphAccessorServices graphServices, ConnectionType    connectionType)
        {
            var article = obj as Article;

            if (null != article)
            {
                // Only the article's direct interfaces are searched, and the first one whose type
                // is compatible with the network's type wins. If none matches, control falls
                // through to the plain edge below, because an Article is not a NetworkInterface.
                var existingNetworkInterface =
                    article.GetNetworkInterfacesDirect(graphServices.SolutionGraph)
                        .FirstOrDefault(i => Business.SelectionTool.Model.Network.NetworkTypes.IsNetworkWithNetworkInterfaceCompatible(network.NetworkType, i.NetworkType));

                if (null != existingNetworkInterface)
                {
                    NetworkHelper.Connect(graphServices.SolutionGraph, existingNetworkInterface, network);
                    return;
                }
            }

            if (obj is NetworkInterface networkInterface)
            {
                NetworkHelper.Connect(graphServices.SolutionGraph, networkInterface, network);
                return;
            }

            // Connect it via "normal" connection
            ConnectionHelper.Add(graphServices.SolutionGraph,
                new Business.SelectionTool.Model.Connection
                {
                    Aggregation = (connectionType == ConnectionType.RackInRack) ? Graph.AggregationType.AGGREGARE : Graph.AggregationType.PART
                }, obj, network);
        }

        /// <summary>
        /// Unwraps the accessor to its model Network and delegates. The argument is expected to be
        /// a ReadOnlyNetworkAccessor, because the cast result is used without a null check.
        /// </summary>
        internal static void ConnectTo(Identifiable obj, IReadOnlyNetwork network, IGraphAccessorServices graphServices, ConnectionType connectionType)
        {
            var networkAccessor = network as ReadOnlyNetworkAccessor;

            ConnectTo(obj, networkAccessor.Network, graphServices, connectionType);
        }

        /// <summary>
        /// Creates the network in internal solution graph and connects it with the socket this AcceessorServices was created with.
        /// </summary>
        /// <param name="obj"> identifiable to connect to; passed during the AccessorServices creation</param>
        internal static INetwork CreateNetworkAndConnect(Identifiable obj, string name, NetworkType type, IGraphAccessorServices graphServices, ConnectionType connectionType)
        {
            // The network is created with the invariant culture and the product service and is
            // named before it is wrapped. Connecting happens only after the accessor exists.
            Network network = NetworkHelper.CreateNetworkInLocalGraph(graphServices.SolutionGraph, type.Id, CultureInfo.InvariantCulture, graphServices.ProductService);
            network.Name = name;
            var networkAccessor = new NetworkAccessor(graphServices, network);
            // networkAccessor is not a Network, so this call resolves to the IReadOnlyNetwork
            // overload, which unwraps it again.
            ConnectTo(obj, networkAccessor, graphServices, connectionType);
            return networkAccessor;
        }

        internal static void DisconnectFrom(Identifiable obj, Network network, IGraphAccessorServices graphServices)
        {
            var article = obj as Article;

            if (null != article)
            {
                // As in ConnectTo, this matches the network type by compatibility, so the
                // interface the article was joined through is found here again.
                var existingNetworkInterface =
                    article.GetNetworkInterfacesDirect(graphServices.SolutionGraph)
                        .FirstOrDefault(i => Business.SelectionTool.Model.Network.NetworkTypes.IsNetworkWithNetworkInterfaceCompatible(network.NetworkType, i.NetworkType));

                if (null != existingNetworkInterface)
                {
                    NetworkHelper.Disconnect(graphServices.SolutionGraph, existingNetworkInterface, network);
                    return;
                }
            }

            // The fallback undoes the plain edge from ConnectTo. It takes the network's incoming
            // Connection edges whose source is exactly obj, compared by reference. If none match,
            // an empty array is passed on.
            IEnumerable<Business.SelectionTool.Model.Connection> connectionToRemove = graphServices.SolutionGraph.GetIncomingEdges(network)
                                                                    .OfType<Business.SelectionTool.Model.Connection>()
                                                                    .Where(connection => (Identifiable)connection.Source == obj &&
                                                                                         (Network)connection.Target == network);
            // ToArray materialises the lazy query before any edge is removed, so the graph's edge
            // collection is not enumerated while it is being changed.
            ConnectionHelper.Remove(graphServices.SolutionGraph, connectionToRemove.ToArray());
        }

        internal static void DisconnectFrom(Identifiable obj, IReadOnlyNetwork network, IGraphAccessorServices graphServices)
        {
            // Same unwrapping as the IReadOnlyNetwork ConnectTo overload: the argument must be a
            // ReadOnlyNetworkAccessor.
            var networkAccessor = network as ReadOnlyNetworkAccessor;

            DisconnectFrom(obj, networkAccessor.Network, graphServices);
        }

        /// <summary>
        /// Takes a acccessor service which has internal information about physical sockets and returns
        /// a list of INetworks containing all the information on the INetworks themselves (names etc.)
        /// </summary>
        /// <param name="directlyConnectedOnly"> set to false for full CompleteNetworks analysis; otherwise will check for parent devices in graph and find networks of parent devices etc </param>
        internal static IEnumerable<INetwork> GetConnectedNetworks(Identifiable obj,
            bool directlyConnectedOnly,
            IGraphAccessorServices graphServices)
        {
            // Each model network is wrapped in a writable NetworkAccessor lazily, as the sequence
            // is enumerated.
            return ListConnectedNetworks(obj, directlyConnectedOnly, graphServices.SolutionGraph)
                .Select(n => new NetworkAccessor(graphServices, n));
        }

        internal static IEnumerable<IReadOnlyNetwork> GetConnectedNetworksReadOnly(Identifiable obj,
            bool directlyConnectedOnly,
            IGraphAccessorServices graphServices)
        {
            // Same listing as GetConnectedNetworks, but each network is wrapped in a
            // ReadOnlyNetworkAccessor instead.
            return ListConnectedNetworks(obj, directlyConnectedOnly, graphServices.SolutionGraph)
                .Select(n => new ReadOnlyNetworkAccessor(graphServices, n));
        }

        /// <summary>
        /// Yields, lazily, the objects whose networks count for obj: obj itself if it is an
        /// article, container or device; a container's articles and a device's installed articles;
        /// then the same set for the parent device or, when there is no parent device, the parent
        /// container. An object of none of these types contributes only its parent's set.
        /// </summary>
        private static IEnumerable<Identifiable> GetIdentifiablesToCheck(Identifiable obj, ISolutionGraph graph)
        {
            var article = obj as Article;
            var device = obj as Device;
            var container = obj as ArticleContainer;

            // Both parents are looked up on the first MoveNext. The parent device takes priority
            // over the parent container in the recursion at the end.
            var parentDevice      = graph.GetParent<Device>(obj);
            var parentContainer   = graph.GetParent<ArticleContainer>(obj);

            if (article != null)
            {
                yield return article;
            }

            if (container != null)
            {
                yield return container;

                foreach (var containerArticle in ArticleContainerHelper.GetArticles<Article>(graph, container, false))
                {
                    yield return containerArticle;
                }
            }

            // Any installed articles
            if (device != null)
            {
                yield return device;

                foreach (var innerArticle in device.GetArticlesAllWithOrderOnly<Article>(graph, false))
                {
                    yield return innerArticle;
                }
            }

            // The recursion climbs one parent per level until an object has neither parent. For
            // example, article A installed in parent-less device D yields A, then D, then D's
            // articles, which include A a second time.
            if (null != parentDevice)
            {
                // Get Networks from parent Device
                foreach (var networkFromParentDevice in GetIdentifiablesToCheck(parentDevice, graph))
                {
                    yield return networkFromParentDevice;
                }
            }
            else if (null != parentContainer)
            {
                // Get Networks from parent ArticleContainer
                foreach (var networkFromParentContainer in GetIdentifiablesToCheck(parentContainer, graph))
                {
                    yield return networkFromParentContainer;
                }
            }
        }

        /// <summary>
        /// With directlyConnectedOnly false, each object from GetIdentifiablesToCheck is analysed
        /// in direct mode and the results are merged with Distinct. In direct mode, networks come
        /// from the article's direct interfaces and from outgoing Connection edges, with no
        /// de-duplication.
        /// </summary>
        private static IEnumerable<Network> ListConnectedNetworks(Identifiable obj, bool directlyConnectedOnly, ISolutionGraph graph)
        {
            if (!directlyConnectedOnly)
            {
                // "Tainted" by IEnumerable. Will also cause some Networks being checked multiple times (because of physical, logical). Left of because IEnumerable should be lazy before .ToList().
                return GetIdentifiablesToCheck(obj, graph).Distinct()
                    .SelectMany(i => ListConnectedNetworks(i, true, graph)).Distinct();
            }

            var networks = new List<Network>();

            var article = obj as Article;

            if (null != article)
            {
                // Interfaces that have no network (GetNetwork returns null) are filtered out.
                networks
                    .AddRange(article.GetNetworkInterfacesDirect(graph)
                        .Select(i => NetworkHelper.GetNetwork(graph, i))
                        .Where(x => null != x));
            }

            // Only Connection edges whose target is a Network count, which covers the plain edges
            // that ConnectTo adds.
            var connections = graph.GetOutgoingEdges(obj)
                                   .OfType<Business.SelectionTool.Model.Connection>()
                                   .Where(connection => connection.Target is Network);

            networks.AddRange(connections.Select(connection => connection.Target as Network));

            return networks;
        }
    }
}
