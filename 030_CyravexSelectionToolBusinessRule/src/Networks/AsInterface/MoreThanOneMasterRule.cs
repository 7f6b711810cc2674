/*
 * Error rule for an AS-Interface network that has more than one master interface. When asks the
 * solution graph for the network's master interfaces and stores the network as a constraint once
 * two or more are found. Then reports a violation carrying the network name and retracts the
 * network from the facts.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface
{
    public class MoreThanOneMasterRule : AsInterfaceBaseRule
    {
        public MoreThanOneMasterRule()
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

            List<NetworkInterface> masters = NetworkHelper.GetMasterNetworkInterfaces(solutionGraph, network).ToList();

            // Zero or one master passes, and the rule fires from two masters upward, so a network
            // without any master is not reported by this rule.
            if (1 >= masters.Count)
            {
                return false;
            }

            WhenResults.Add(new RuleConstraint(network, this));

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

            // Retracting removes the network from the fact set that AsInterfaceBaseRule resolves
            // networks from.
            FactLocator.Retract(network);
        }
    }
}
