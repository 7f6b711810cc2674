/*
 * Auto rule that assigns default addresses on Ethernet and Profinet networks once
 * DefaultSubnetMaskAutoRule is done. When marks itself done, finds Ethernet or Profinet ports with
 * an empty address, and stores the first network they belong to. Then passes that network to
 * RuleHelper.SetDefaultAddressProfinet and reports a violation on the network if the call returns
 * false.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto
{
    public class DefaultAddressAutoRule : BaseRule
    {
        public DefaultAddressAutoRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            Network network = GetWhenResultObjects<Network>().FirstOrDefault();

            if (network == null)
            {
                return;
            }

            if (!RuleHelper.SetDefaultAddressProfinet(SolutionGraph, network))
            {
                ConstraintViolations.Add(new Rule.RuleConstraintViolation(network, this));
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Waiting on the subnet mask rule means masks are filled in before any address is set.
            if (!IsDone<DefaultSubnetMaskAutoRule>())
            {
                return false;
            }
 
            // The rule is marked done before any port is checked, so it counts as done even when
            // no port needs an address.
            MarkAsDone<DefaultAddressAutoRule>();

            List<NetworkInterface> networkFacts = FactLocator.Resolve<NetworkInterface>(this).ToList();

            networkFacts = networkFacts.Where(np => ("Ethernet" == np.NetworkType
                                                    || "Profinet" == np.NetworkType)
                                                   && string.IsNullOrEmpty(np.Address)).ToList();

            if (!networkFacts.Any())
            {
                // When returns true even with no work to do, and Then then finds no network and
                // returns without changes.
                return true;
            }

            List<Network> networks = (from networkInterface in networkFacts
                                        let network = NetworkHelper.GetNetwork(SolutionGraph, networkInterface)
                                        where null != network
                                        select network).Distinct().ToList();

            if (!networks.Any())
            {
                return true;
            }
 
            // Only the first network is stored; ports on other networks are not handled in this
            // pass.
            WhenResults.Add(new Rule.RuleConstraint(networks.First(), this));

            return true;
        }
    }
}
