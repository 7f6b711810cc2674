/*
 * Removes "Dc24VoltRedundancy" networks that nothing but the Solution points to. Then runs against
 * the globally resolved graph. It keeps a network when any edge targets it from a source other
 * than a Solution, and otherwise removes it. It then inserts its passed fact, and When always
 * allows it to run.
 */
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(99)]
[AutoRule]
public class DeleteRedundantNetworksAutoRule : BaseDeviceAutoRule
{
    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        if (solutionGraph == null)
            throw new NullReferenceException(nameof(solutionGraph));

        // The network list is copied first because networks are removed from the graph inside the
        // loop.
        foreach (var network in NetworkHelper.GetNetworks(solutionGraph, "Dc24VoltRedundancy").ToList())
        {
            if (solutionGraph.Edges.Where(edge => edge.Target == network && edge.Source is not Solution).Any())
                continue;

            solutionGraph.Remove(network);
        }

        FactLocator.Insert(new RulePassedFact<DeleteRedundantNetworksAutoRule>(), this);
    }

    public override bool When()
    {
        return true;
    }
}
