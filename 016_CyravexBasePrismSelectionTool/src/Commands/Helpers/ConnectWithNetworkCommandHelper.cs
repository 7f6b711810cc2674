// ConnectWithNetworkCommandHelper: joins one or two network interfaces on a logical network: the given network, else
// the one an interface is already on, else a new network of the interfaces' type (missing from the first commit;
// written from ConnectWithNetworkCommand and NetsHelper).
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

public static class ConnectWithNetworkCommandHelper
{
    private const string Ethernet = "Ethernet";
    private const string Profinet = "Profinet";

    /// <summary>Whether two interfaces of different types may share a network: Profinet runs on Ethernet.</summary>
    public static bool AreNetworksMixedWithEthernet(NetworkInterface left, NetworkInterface right)
    {
        return NetworkType(left) == Ethernet && NetworkType(right) == Ethernet;
    }

    /// <summary>
    /// Connects the left interface, and the right one if given, to one network. An interface on another network is
    /// moved; a new network takes the vertical position that <paramref name="network" /> carries.
    /// </summary>
    public static ConnectResult Connect(ISolutionGraph graph, IProductService productService, ILocaleAppComponent localeAppComponent,
        LogicalConnectionMetaInfo left, LogicalConnectionMetaInfo? network, LogicalConnectionMetaInfo? right)
    {
        var leftInterface = left.NetworkInterface;
        var rightInterface = right?.NetworkInterface;

        var target = network?.Network
                     ?? graph.GetNetwork(leftInterface)
                     ?? (rightInterface == null ? null : graph.GetNetwork(rightInterface));
        var created = target == null;
        if (created)
        {
            target = NetworkHelper.CreateNetworkInLocalGraph(graph, NetworkType(leftInterface), localeAppComponent.CurrentCulture, productService);
            if (network.HasValue) target.NetworkingPositionY = network.Value.YPosition;
        }

        Join(graph, leftInterface, target);
        if (rightInterface != null) Join(graph, rightInterface, target);

        return new ConnectResult(created, leftInterface, target, rightInterface);
    }

    private static void Join(ISolutionGraph graph, NetworkInterface networkInterface, Network network)
    {
        var former = graph.GetNetwork(networkInterface);
        if (former == network) return;

        if (former != null) NetworkHelper.Disconnect(graph, networkInterface, former);
        NetworkHelper.Connect(graph, networkInterface, network);
    }

    private static string NetworkType(NetworkInterface networkInterface)
    {
        return networkInterface.NetworkType == Profinet ? Ethernet : networkInterface.NetworkType;
    }

    /// <summary>What a connection did: whether it created the network, the interfaces and the network.</summary>
    public sealed class ConnectResult
    {
        public ConnectResult(bool networkCreated, NetworkInterface left, Network network, NetworkInterface right)
        {
            NetworkCreated = networkCreated;
            Left = left;
            Network = network;
            Right = right;
        }

        public bool NetworkCreated { get; }
        public NetworkInterface Left { get; }
        public Network Network { get; }
        public NetworkInterface Right { get; }

        public void Deconstruct(out bool networkCreated, out NetworkInterface left, out Network network, out NetworkInterface right)
        {
            (networkCreated, left, network) = (NetworkCreated, Left, Network);
            right = Right;
        }

        public void Deconstruct(out bool networkCreated, out NetworkInterface left, out Network network)
        {
            (networkCreated, left, network) = (NetworkCreated, Left, Network);
        }
    }
}
