/*
 * Gives a vertical position to every network that has none yet. When fires only after
 * PlacementAutoRule is done, and it marks this rule done before Then runs. Then resolves the
 * solution graph and the placement service and throws a RuleException if either is missing. For
 * each unplaced network it asks the service for a Y value based on that network's interfaces and
 * stores it on the network.
 */
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Placiert und orientiert alle Netzwerke.
/// </summary>
public class NetworkPlacementAutoRule : BaseRule
{
    /// <inheritdoc />
    public NetworkPlacementAutoRule()
    {
        RuleType = Rule.RuleTypes.Auto;        
    }

    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        
        ISolutionGraph? solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        if (solutionGraph is null) {
            throw new RuleException(this, "missing solution graph");
        }
        INetworkDevicePlacementService? placementService = FactLocator.ResolveGlobal<INetworkDevicePlacementService>();

        if (placementService is null) {
            throw new RuleException(this, "missing placementService");
        }

        // Networks that already have a Y value are left as they are, so a repeated run only places
        // new networks.
        IEnumerable<Network> unplacesdNetworks = solutionGraph.GetIdentifiables<Network>().Where(n => !n.NetworkingPositionY.HasValue);
        foreach (Network network in unplacesdNetworks)
        {
            IEnumerable<NetworkInterface> networkInterfaces = solutionGraph.GetNetworkInterfaces(network);
            // The service receives the whole graph together with the interfaces of this one
            // network.
            double y = placementService.FindYPositionForNewLogicalNetwork(solutionGraph, networkInterfaces);
            network.NetworkingPositionY = y;
        }
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        if (!IsDone<PlacementAutoRule>())
        {
            return false;
        }
        
        // Because the mark is set here and not in Then, the rule counts as done as soon as its
        // condition holds.
        MarkAsDone<NetworkPlacementAutoRule>();
        return true;
    }
}
