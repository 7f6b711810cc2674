/*
 * Error rule for an AS-Interface network on which a connected interface still has no address after
 * the auto rules have run. When checks every interface connected to the network through the
 * solution graph. Then reports a violation carrying the network name and retracts the network from
 * the facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface
{
    public class NetworkPortHasNoAddressRule : AsInterfaceBaseRule
    {
        public NetworkPortHasNoAddressRule()
        {
            RuleType = "Error";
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

            Network network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            // Only a null address counts as missing, so an empty string passes. A network with no
            // connected interfaces also passes, because All is true on an empty sequence.
            if (NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).All(port => port.Address != null))
            {
                return false;
            }

            WhenResults.Add(new RuleConstraintViolation(network, this));

            return true;
        }

        public override void Then()
        {
            base.Then();

            Network network = GetWhenResultObjects<Network>().First();

            ConstraintViolations.Add(
                new RuleConstraintViolation(network, this)
                {
                    InvolvedObjects = new object[] { network.Name }
                });

            FactLocator.Retract(network);
        }
    }
}
