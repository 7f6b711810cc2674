/*
 * Exposes a solution-graph port as an INetworkPort, adding lookup of its network interface to the
 * read-only accessor.
 */
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model.Network;
using INetworkInterface = Cyravex.Plugin.INetworkInterface;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class NetworkPortAccessor : ReadOnlyNetworkPortAccessor, INetworkPort
{
    public NetworkPortAccessor(IGraphAccessorServices graphServices, Port port) : base(graphServices, port)
    {
    }

    public INetworkInterface GetNetworkInterface()
    {
        // Resolved from the graph on every call, and a new accessor is returned each time.
        var networkInterface = NetworkHelper.GetNetworkInterface(GraphServices.SolutionGraph, Port);
        return new NetworkInterfaceAccessor(GraphServices, networkInterface);
    }
}
