/*
 * Error rule for an AS-Interface network with more than 62 slave interfaces. When counts the
 * network's slave interfaces through the solution graph and stores the network as a constraint.
 * Then reports a violation carrying the network name and retracts the network from the facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface
{
    public class MaxSlaveCountExceededRule : AsInterfaceBaseRule
    {
        public MaxSlaveCountExceededRule()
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

            // The limit is inclusive: a network with 62 slaves passes, and one with 63 fires the
            // rule.
            if (NetworkHelper.GetSlaveNetworkInterfaces(solutionGraph, network).Count() <= 62)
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
