/*
 * Shared gate for the AS-Interface error rules: it matches only after AllAutoRulesCompletedRule is
 * done and the first resolved Network fact has network type "AsInterface", and it stores that
 * network as a constraint for the derived rules.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface
{
    public class AsInterfaceBaseRule : BaseRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Waiting on the auto rules keeps the error checks from looking at ports whose default
            // addresses have not been assigned yet.
            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            var network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            if ("AsInterface" != network.NetworkType)
            {
                return false;
            }

            // DuplicateAddressRule adds no constraint of its own and reads this network back in
            // Then.
            WhenResults.Add(new RuleConstraint(network, this));

            return true;
        }
    }
}
