/*
 * Shared When gate for the Ethernet rules. It matches only after AllAutoRulesCompletedRule is done
 * and a Network fact of type "Ethernet" resolves for this rule. It then stores that network in
 * WhenResults, where derived rules read it with GetWhenResultObjects<Network>.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet;

/// <summary>
/// Basisregel für alle Regeln, die das gleiche Anfangspattern benötigen.
/// </summary>
public class EthernetBaseRule : BaseRule
{
    /// <inheritdoc/>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        if (!IsDone<AllAutoRulesCompletedRule>())
        {
            return false;
        }

        Network? network = FactLocator.Resolve<Network>(this).FirstOrDefault();
        if (network == null)
        {
            return false;
        }
        // The comparison is exact and case-sensitive, and any other network type leaves the rule
        // unmatched.
        if ("Ethernet" != network.NetworkType)
        {
            return false;
        }

        WhenResults.Add(new RuleConstraint(network, this));
        return true;
    }
}
