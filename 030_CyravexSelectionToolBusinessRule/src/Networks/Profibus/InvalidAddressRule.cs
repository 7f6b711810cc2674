/*
 * Error rule that flags a Profibus network when any connected interface has an address that is not
 * an integer or lies outside the Profibus default range. When scans the interfaces and stops at
 * the first bad one. Then records a violation on the network and retracts it.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using System;
using Cyravex.Rule;
using Microsoft.Practices.Unity;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Fehler Netzwerk enthält ungültige Adressen
    /// </summary>
    public class InvalidAddressRule : ProfibusBaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAddressRule"/> class.
        /// </summary>
        public InvalidAddressRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().First();
            ConstraintViolations.Add(new RuleConstraintViolation(network, this));
            FactLocator.Retract(network);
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

            // The network comes from the base class's WhenResults, and First throws on an empty
            // result rather than returning null.
            var network = GetWhenResultObjects<Network>().First();

            if (null == network)
            {
                return false;
            }

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new RuleException(this, "missing global: solution graph");
            }

            var networkPorts = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network);

            // The flag stays false when the network has no connected interfaces, so an empty
            // network passes.
            var invalid = false;
            foreach (var networkPort in networkPorts)
            {
                // An empty or non-numeric address fails the parse. For example, "7" passes if 7 is
                // in range, while "abc" or "" fails at once.
                invalid = !int.TryParse(networkPort.Address, out var value) || !Cyravex.Business.SelectionTool.Specific.Profibus.DefaultValues.Range.IsInRange(value);
                if (invalid)
                {
                    break;
                }
            }

            // No RuleConstraint is added here; Then uses the network the base class put into
            // WhenResults.
            return invalid;
        }
    }
}
