/*
 * Warning rule that flags a Profibus network with no master interface. It follows the same path as
 * MoreThanOneMasterRule but passes the network on only when NetworkHelper returns no master. Its
 * Then records a violation naming the network.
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
    /// Hinweis Netzwerk enthält kein Master
    /// </summary>
    public class NoMasterRule : ProfibusBaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoMasterRule"/> class.
        /// </summary>
        public NoMasterRule()
        {
            // This rule is a warning, while the other checks in this folder are errors.
            RuleType = "Warning";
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

            // Any master, even several, makes this rule pass; more than one master is reported by
            // MoreThanOneMasterRule.
            if (masterPorts.Any())
            {
                return false;
            }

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
            // Unlike the error rules in this folder, Then does not retract the network after
            // recording the violation.
            ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { network.Name } });
        }
    }
}
