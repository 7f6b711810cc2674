/*
 * Shared precondition for the Profibus error and warning rules. When passes only after
 * AllAutoRulesCompletedRule is done and the first resolved network is of type Profibus, and then
 * places that network in WhenResults for derived rules.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Basisklasse für alle Profibus Netzwerkregeln.
    /// </summary>
    public class ProfibusBaseRule : BaseRule
    {
        /// <summary>
        /// When.
        /// </summary>
        /// <returns>The bool.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Keeps every derived check waiting until the auto rules have filled in addresses and
            // running modes.
            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            var network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            if ("Profibus" != network.NetworkType)
            {
                return false;
            }

            // DuplicateAddressRule and InvalidAddressRule read the network back from this entry.
            WhenResults.Add(new RuleConstraint(network, this));

            return true;
        }
    }
}
