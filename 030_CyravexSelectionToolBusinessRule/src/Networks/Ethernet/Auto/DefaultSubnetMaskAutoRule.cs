/*
 * Auto rule that fills in default subnet masks on Ethernet and Profinet ports that have none. When
 * marks itself done, collects those ports and stores them as a single list constraint, and Then
 * passes the list to RuleHelper.SetDefaultSubnetMaskProfinet. The Ethernet address rule waits for
 * this rule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto
{
    public class DefaultSubnetMaskAutoRule : BaseRule
    {
        public DefaultSubnetMaskAutoRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            IEnumerable<NetworkInterface> networkFacts = GetWhenResultObjects<IEnumerable<NetworkInterface>>().FirstOrDefault();

            if (null == networkFacts)
            {
                return;
            }

            RuleHelper.SetDefaultSubnetMaskProfinet(networkFacts);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Done is marked before filtering, so the rule counts as done even when every port
            // already has a mask.
            MarkAsDone<DefaultSubnetMaskAutoRule>();

            List<NetworkInterface> networkFacts = FactLocator.Resolve<NetworkInterface>(this).ToList();

            networkFacts = networkFacts.Where(np => ("Ethernet" == np.NetworkType
                                                    || "Profinet" == np.NetworkType)
                                                   && string.IsNullOrEmpty(np.SubnetMask)).ToList();

            if (!networkFacts.Any())
            {
                // With nothing to fill in, When still returns true, and Then finds no list and
                // returns.
                return true;
            }

            WhenResults.Add(new Rule.RuleConstraint(networkFacts, this));

            return true;
        }
    }
}
