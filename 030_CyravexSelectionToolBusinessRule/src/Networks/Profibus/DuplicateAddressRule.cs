/*
 * Error rule that flags a Profibus network on which two or more connected interfaces share an
 * address. The base class supplies the network once the auto rules have completed. When groups the
 * network's interfaces by address and passes the network on if any group repeats. Then records a
 * violation and retracts the network.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Rule;
using Microsoft.Practices.Unity;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Fehler Adressen identisch
    /// </summary>
    public class DuplicateAddressRule : ProfibusBaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateAddressRule"/> class.
        /// </summary>
        public DuplicateAddressRule()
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
                throw new RuleException(this, "missing global: solution graph");
            }

            // ProfibusBaseRule.When has already added the network to WhenResults, so First finds
            // it.
            var network = GetWhenResultObjects<Network>().First();

            // Distinct removes an interface listed twice, so it is not counted as its own
            // duplicate. For example, addresses 3, 3, 5 give one group with key 3, and interfaces
            // with a null address also group together.
            var addresses = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).Distinct().GroupBy(np => np.Address)
                .Where(g => g.Count() > 1).Select(g => g.Key).ToList();

            if (!addresses.Any())
            {
                return false;
            }

            // The network is added here again, next to the entry from the base class.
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

            ConstraintViolations.Add(new RuleConstraintViolation(network, this));
            // The network is retracted after the violation is recorded, as in the other error
            // rules in this folder.
            FactLocator.Retract(network);
        }
    }
}
