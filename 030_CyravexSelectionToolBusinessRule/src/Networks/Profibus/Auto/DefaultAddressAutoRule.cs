/*
 * Fills in default addresses for Profibus networks whose interfaces have no address yet. When runs
 * only after DefaultRunningModeAutoRule is done and passes at most one network to Then. Then asks
 * RuleHelper to assign addresses across the solution graph and records a constraint violation on
 * the network if that fails.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus.Auto
{
    /// <summary>
    /// Auto Standardadresse setzen
    /// </summary>
    public class DefaultAddressAutoRule : BaseRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAddressAutoRule"/> class.
        /// </summary>
        public DefaultAddressAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().FirstOrDefault();

            // When returns true even when it found no network, so Then must tolerate an empty
            // result.
            if (null == network)
            {
                return;
            }

            if (!RuleHelper.SetDefaultAddressProfibus(SolutionGraph, network))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(network, this));
            }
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

            if (!IsDone<DefaultRunningModeAutoRule>())
            {
                return false;
            }

            // The mark is set before the filtering below, so it holds even when no interface lacks
            // an address and dependents are not blocked.
            MarkAsDone<DefaultAddressAutoRule>();

            var networkPorts = FactLocator.Resolve<NetworkInterface>(this).ToList();
            // Keeps only Profibus interfaces with a null or empty address; e.g. interfaces with
            // addresses "3", "" and null give two matches.
            networkPorts = networkPorts.Where(np => "Profibus" == np.NetworkType && string.IsNullOrEmpty(np.Address)).ToList();

            if (!networkPorts.Any())
            {
                return true;
            }

            // Several interfaces on one network map to the same network, so Distinct collapses
            // them, and interfaces without a network are dropped.
            var networks = networkPorts.Select(networkInterface => NetworkHelper.GetNetwork(SolutionGraph, networkInterface))
                .Where(network => null != network).Distinct().ToList();

            if (!networks.Any())
            {
                return true;
            }

            // Only the first network is passed on; the rest are not handled in this firing.
            WhenResults.Add(new RuleConstraint(networks.First(), this));

            return true;
        }
    }
}
