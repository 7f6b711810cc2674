/*
 * Forwards connect, disconnect and network lookups on a solution graph unchanged to NetworkHelper,
 * so the graph is the receiver and the work happens in the helper.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// Extension forms of the <see cref="NetworkHelper"/> members that connect network interfaces to networks.
    /// </summary>
    public static class SolutionGraphNetworkExtensions
    {
        public static void Connect(this ISolutionGraph graph, NetworkInterface networkInterface, Network.Network network)
            => NetworkHelper.Connect(graph, networkInterface, network);

        /// <summary>
        /// There are two Disconnect overloads: this one names only the interface, and the next also
        /// names the network to disconnect it from. Which networks the first one affects is decided
        /// by NetworkHelper.
        /// </summary>
        public static void Disconnect(this ISolutionGraph graph, NetworkInterface networkInterface)
            => NetworkHelper.Disconnect(graph, networkInterface);

        public static void Disconnect(this ISolutionGraph graph, NetworkInterface networkInterface, Network.Network network)
            => NetworkHelper.Disconnect(graph, networkInterface, network);

        public static IEnumerable<Network.Network> GetNetworks(this ISolutionGraph graph, string networkType)
            => NetworkHelper.GetNetworks(graph, networkType);
    }
}
