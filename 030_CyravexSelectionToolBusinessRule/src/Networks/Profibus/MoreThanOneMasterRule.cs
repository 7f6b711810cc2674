/*
 * Error rule that flags a Profibus network with two or more master interfaces. When resolves the
 * network, counts its master interfaces through NetworkHelper and passes the network on when the
 * count exceeds one. Then records a violation naming the network and retracts it.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus;
using Microsoft.Practices.Unity;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Fehler Netzwerk enthält mehr als 1 Master
    /// </summary>
    public class MoreThanOneMasterRule : ProfibusBaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MoreThanOneMasterRule"/> class.
        /// </summary>
        public MoreThanOneMasterRule()
        {
            RuleType = "Error";
        }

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

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new RuleException(this, "missing solution graph");
            }

            var network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            var masterPorts = NetworkHelper.GetMasterNetworkInterfaces(solutionGraph, network).ToList();

            // Zero or one master passes, while two or more fire the rule. A network with zero
            // masters is reported by NoMasterRule.
            if (1 >= masterPorts.Count())
            {
                return false;
            }

            // This entry is added next to the network the base class already put into WhenResults.
            WhenResults.Add(new RuleConstraint(network, this));

            return true;
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().First();
            // The network's name is the involved object, so the violation can name the network.
            ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { network.Name } });
            FactLocator.Retract(network);
        }
    }
}
