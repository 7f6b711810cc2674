/*
 * Collects the articles reachable through the network from a start article or port, passing only
 * articles and network interfaces accepted by the filters held by BaseNetworkIterator. Each
 * constructor builds a lazy iterator, so no graph work happens until enumeration begins. The walk
 * hands GetAllPortsOfConnectedArticles to BreadthFlatten as the child selector. That method
 * records connected ports in the shared _portsToIgnore set, so each port is expanded at most once
 * per start port. The ports found are then turned into distinct network interfaces and finally
 * into distinct articles.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Network
{
    internal class NetworkIterator : BaseNetworkIterator, IEnumerable<Article>
    {
        /// <summary>
        /// Created afresh by the port overload when its enumeration starts and null until then;
        /// GetAllPortsOfConnectedArticles relies on it being set.
        /// </summary>
        private HashSet<Port> _portsToIgnore;
        /// <summary>
        /// Built once in the constructor and returned by every GetEnumerator call, so all callers
        /// share one position.
        /// </summary>
        private readonly IEnumerator<Article> _jointEnumerator;

        public NetworkIterator(NetworkExplorer networkExplorer, ISolutionGraph solutionGraph, Article start, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter) : base(networkExplorer, articleFilter, networkInterfaceFilter)
        {
            _jointEnumerator = AllSubsequentConnectedArticles(solutionGraph, start).GetEnumerator();
        }

        public NetworkIterator(NetworkExplorer networkExplorer, ISolutionGraph solutionGraph, Port start, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter) : base(networkExplorer, articleFilter, networkInterfaceFilter)
        {
            _jointEnumerator = AllSubsequentConnectedArticles(solutionGraph, start).GetEnumerator();
        }

        private IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph, Article start)
        {
            var ports = PortsOfArticle(start, solutionGraph);
            // Each port of the start article is walked on its own, and the port overload resets
            // _portsToIgnore, so ports seen from one start port are not skipped for the next.
            foreach (var port in ports)
            {
                IEnumerable<Article> allSubsequentConnectedArticles = AllSubsequentConnectedArticles(solutionGraph, port);
                foreach (Article allSubsequentConnectedArticle in allSubsequentConnectedArticles)
                {
                    yield return allSubsequentConnectedArticle;
                }
            }
        }

        private IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph, Port startPort)
        {
            _portsToIgnore = new HashSet<Port>();

            Port startPort1 = startPort;
            IEnumerable<Port> PortsGenerator(Port port) => GetAllPortsOfConnectedArticles(solutionGraph, port, ArticleFilter, NetworkInterfaceFilter);
            // Example: if port P leads to articles X and Y whose interfaces expose ports Q and R,
            // BreadthFlatten then expands Q and R in turn. Every reached port is mapped to its
            // interface, duplicates are dropped and the interface filter is applied.
            var networkInterfacesWithPorts = PortsGenerator(startPort1).BreadthFlatten(PortsGenerator).Select(port => Model.Network.NetworkHelper.GetNetworkInterface(solutionGraph, port)).Distinct().Where(NetworkInterfaceFilter).ToList();
            var connectedArticles =
                networkInterfacesWithPorts.Select(connectedPort => Model.Network.NetworkHelper.GetArticleForNetworkInterface(solutionGraph, connectedPort)).Where(ArticleFilter).Distinct().ToList();

            foreach (var connectedArticle in connectedArticles)
            {
                yield return connectedArticle;
            }
        }

        private IEnumerable<Port> GetAllPortsOfConnectedArticles(ISolutionGraph solutionGraph, Port sourcePort, Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter)
        {
            // A port already recorded returns nothing, which keeps BreadthFlatten from expanding
            // it again and ends the walk on cycles.
            if (_portsToIgnore.Contains(sourcePort))
                return Enumerable.Empty<Port>();

            var connectedPorts = ConnectedPorts(solutionGraph, sourcePort).ToList();
            var portsToSkip = new HashSet<Port>();

            foreach (Port connectedPort in connectedPorts)
            {
                // Add returns false for a port already recorded, so only connected ports first
                // seen here survive and the rest are removed below.
                if (!_portsToIgnore.Add(connectedPort))
                {
                    portsToSkip.Add(connectedPort);
                }
            }

            connectedPorts.RemoveAll(p => portsToSkip.Contains(p));

            // The chain runs lazily. Connected ports map to filtered interfaces, then to the
            // accepted articles on them, then to all accepted interfaces of those articles, and
            // finally to every port of those interfaces, which form the next level of the walk.
            var allPortsOfConnectedArticles = connectedPorts
                .Select(connectedPort => Model.Network.NetworkHelper.GetNetworkInterface(solutionGraph, connectedPort))
                .Where(networkInterfaceFilter).Distinct().ToList()
                .SelectMany(networkInterface => RelevantArticlesOfNetworkInterface(solutionGraph, networkInterface))
                .Where(articleFilter).Distinct()
                .SelectMany(connectedArticle => connectedArticle.GetNetworkInterfaces(solutionGraph).Where(networkInterfaceFilter))
                .Distinct()
                .SelectMany(networkInterface => Model.Network.NetworkHelper.GetPorts(solutionGraph, networkInterface));

            return allPortsOfConnectedArticles;
        }

        public IEnumerator<Article> GetEnumerator()
        {
            return _jointEnumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
