/*
 * Finds the networks in a graph that nothing uses, ignoring any network whose type string parses
 * as a GUID. A non-virtual network counts as unused when no network interface is connected to it.
 * A virtual network counts when no incoming Connection has an Article as its source. Both sets are
 * filtered lazily over one fixed list of networks and returned concatenated.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public class UnconnectedNetworkSearcher
{
    public IEnumerable<Network> FindInGraph(ISolutionGraph graph)
    {
        var networks = graph.GetIdentifiables<Network>().Where(network => !Guid.TryParse(network.NetworkType, out _)).ToList();

        var workNetworks = networks
                           .Where(network => !NetworkTypes.IsVirtualNetwork(network.NetworkType))
                           .Where(network => !NetworkHelper.GetConnectedNetworkInterfaces(graph, network).Any());

        var emptyVirtualNetworks = networks
                                   .Where(network => NetworkTypes.IsVirtualNetwork(network.NetworkType))
                                   .Where(network => !ArticlesInVirtualNetwork(network, graph).Any());

        return workNetworks.Concat(emptyVirtualNetworks);
    }

    private IEnumerable<Article> ArticlesInVirtualNetwork(Network network, ISolutionGraph graph)
    {
        return graph.GetIncomingEdges(network).OfType<Connection>().Select(x => x.Source).OfType<Article>();
    }
}
