/*
 * Assigns a default Master or Slave running mode to connected network interfaces that have none.
 * Once the base check passes and the solution graph exists, When inserts a condition completed
 * fact on every path and fires only when some interface lacks a mode, passing the graph and those
 * interfaces as When results. Then decides per interface from product data flags and whether its
 * network already has a master, using a per-network cache so the first interface made Master makes
 * later ones on that network Slave.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto;

public class DefaultRunningModeAutoRule : BaseRule
{
    /// <summary>
    /// Cache of networks already checked, each paired with whether it has a Master; cleared at the
    /// start of every Then.
    /// </summary>
    private IList<Tuple<Network, bool>> _scannedNetworks;

    public DefaultRunningModeAutoRule()
    {
        RuleType = "Auto";
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (null == solutionGraph)
        {
            throw new RuleException(this, "missing solution graph");
        }

        List<NetworkInterface> networkInterfaces = FactLocator.Resolve<NetworkInterface>(this).ToList();
        if (!networkInterfaces.Any())
        {
            FactLocator.Insert(new RuleConditionCompletedFact<DefaultRunningModeAutoRule>(), this);
            return false;
        }

        IEnumerable<NetworkInterface> networkInterfacesWithoutRunningMode =
            networkInterfaces.Where(networkPort => string.IsNullOrEmpty(networkPort.RunningMode));
        if (!networkInterfacesWithoutRunningMode.Any())
        {
            FactLocator.Insert(new RuleConditionCompletedFact<DefaultRunningModeAutoRule>(), this);
            return false;
        }

        FactLocator.Insert(new RuleConditionCompletedFact<DefaultRunningModeAutoRule>(), this);
        WhenResults.Add(new RuleConstraint(solutionGraph, this));
        WhenResults.Add(new RuleConstraint(networkInterfacesWithoutRunningMode, this));

        return true;
    }

    public override void Then()
    {
        base.Then();

        ScannedNetworks.Clear();

        ISolutionGraph solutionGraph = GetWhenResultObjects<ISolutionGraph>().First();

        List<NetworkInterface> networkInterfaces = GetWhenResultObjects<IEnumerable<NetworkInterface>>()
            .First().ToList();

        foreach (NetworkInterface networkInterface in networkInterfaces)
        {
            bool connected = NetworkHelper.IsConnected(solutionGraph, networkInterface);

            if (!connected)
            {
                continue;
            }

            Device device = solutionGraph.GetParent<Device>(networkInterface);

            if (null == device)
            {
                throw new RuleException(this, "device not found");
            }

            Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            bool isArticleNetworkInterface = ProductService.GetNetworkInterfacesWithNetworkPorts(article.Mlfb)
                .Any(art => art.Key.Name == networkInterface.Name);

            RunningModesTuple runningModes;

            if (isArticleNetworkInterface)
            {
                NetworkInterfaceProperties networkInterfaceProperties =
                    ProductService.GetNetworkInterfaceProperties(article.Mlfb, networkInterface, device.DeviceTypeId);

                // A null master or slave flag from product data counts as false.
                runningModes = new RunningModesTuple(networkInterfaceProperties.RunningModeMaster.GetValueOrDefault(),
                    networkInterfaceProperties.RunningModeSlave.GetValueOrDefault());
            }
            else
            {
                // Interfaces not listed by the article's product data can only become Slave.
                runningModes = new RunningModesTuple(false, true);
            }

            // && binds tighter, so an interface becomes Master if its network has no master yet
            // and it may be Master, or if it may only be Master. NetworkHasMaster runs first
            // either way, so the cache entry exists unless the network is null. Example: two
            // interfaces on one network, both able to be either: the first finds no master and
            // becomes Master, the second sees the updated entry and becomes Slave.
            if (!NetworkHasMaster(solutionGraph, networkInterface) && runningModes.Master
                || runningModes.Master && !runningModes.Slave)
            {
                networkInterface.RunningMode = "Master";

                Network network = NetworkHelper.GetNetwork(solutionGraph, networkInterface);

                // remove network without master
                Tuple<Network, bool> tuple = ScannedNetworks.FirstOrDefault(t => t.Item1 == network);
                // Marks the cached network as having a master so later interfaces on it are not
                // also made Master.
                if (tuple != null)
                {
                    ScannedNetworks.Remove(tuple);
                    ScannedNetworks.Add(new Tuple<Network, bool>(network, true));
                }
                continue;
            }

            // An interface that may be neither keeps its empty running mode.
            if (runningModes.Slave)
            {
                networkInterface.RunningMode = "Slave";
            }
        }

        FactLocator.Insert(new RulePassedFact<DefaultRunningModeAutoRule>(), this);
    }

    /// <summary>
    /// A null network reports no master. Otherwise the first call per network scans its connected
    /// interfaces for one already set to Master and caches the answer; later calls reuse it.
    /// </summary>
    private bool NetworkHasMaster(ISolutionGraph graph, NetworkInterface networkInterface)
    {
        Network network = NetworkHelper.GetNetwork(graph, networkInterface);

        if (null == network)
        {
            return false;
        }

        Tuple<Network, bool> tuple = ScannedNetworks.FirstOrDefault(t => t.Item1 == network);

        if (tuple == null)
        {
            bool any = NetworkHelper.GetConnectedNetworkInterfaces(graph, network)
                .Any(np => np.RunningMode == "Master");
            tuple = new Tuple<Network, bool>(network, any);
            ScannedNetworks.Add(tuple);
        }

        return tuple.Item2;
    }

    private IList<Tuple<Network, bool>> ScannedNetworks => _scannedNetworks ??= [];
}
