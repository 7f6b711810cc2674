/*
 * Refreshes power supply redundancy after devices or networks change. When waits until
 * UpdatePsPropertiesAutoRule is done and records every resolved Network as a constraint. If there
 * are networks, or a non-empty graph sequence among the results, it iterates all devices so that
 * OnDeviceSelected records each device graph. Then passes each affected power supply to one
 * RedundancyUpdater: selected power supplies directly, power supplies on the Dc24Volt or
 * Dc24VoltRedundancy networks of other selected devices, and power supplies connected to recorded
 * networks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    /// <summary>
    /// Aktualisiert die Redundanz der Power Supplies, die an geänderten Geräten oder Netzwerken hängen
    /// </summary>
    public class ChangeRedundancyModuleAutoRule : BaseDeviceAutoRule
    {
        #region Methods

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            // Holds every power supply already passed to the updater in this pass. All three
            // branches check it first, so a supply reached both directly and through a network is
            // updated only once.
            var updatedPowerSuppliesOrNetworks = new List<Device>();
            var updater = new RedundancyUpdater(ProductService, TextProvider);

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                if (null == device)
                {
                    continue;
                }

                if (device.IsPowerSupply())
                {
                    if (!updatedPowerSuppliesOrNetworks.Contains(device))
                    {
                        updatedPowerSuppliesOrNetworks.Add(device);

                        // Only for a directly selected power supply does a true result from the
                        // updater lead to its device subgraph being replaced. Supplies reached
                        // through networks below are updated without that step.
                        if (updater.UpdatePowerSupply(device, SolutionGraph))
                        {
                            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
                        }
                    }
                }
                else
                {
                    // For a device that is not a power supply, only its networks of these two
                    // types are followed to find the supplies feeding it.
                    foreach (var network in device.GetNetworks(SolutionGraph, new[] { "Dc24Volt", "Dc24VoltRedundancy" }))
                    {
                        foreach (var powerSupply in SolutionGraph.GetConnectedDevices(network).ToList())
                        {
                            if (null == powerSupply || !powerSupply.IsPowerSupply() || updatedPowerSuppliesOrNetworks.Contains(powerSupply))
                            {
                                continue;
                            }

                            updatedPowerSuppliesOrNetworks.Add(powerSupply);
                            updater.UpdatePowerSupply(powerSupply, SolutionGraph);
                        }
                    }
                }

            }

            // Despite the variable name, each element here is a device connected to one of the
            // networks recorded in When, and anything that is not a power supply is skipped.
            foreach (var network in GetWhenResultObjects<Network>().SelectMany(n => SolutionGraph.GetConnectedDevices(n)))
            {
                if (null == network || !network.IsPowerSupply() || updatedPowerSuppliesOrNetworks.Contains(network))
                {
                    continue;
                }

                updatedPowerSuppliesOrNetworks.Add(network);
                updater.UpdatePowerSupply(network, SolutionGraph);
            }

            MarkAsDone<ChangeRedundancyModuleAutoRule>();
        }

        /// <inheritdoc />
        public override bool When()
        {
            // Returns false until UpdatePsPropertiesAutoRule has marked itself done, so no
            // constraints are gathered before that.
            if (!IsDone<UpdatePsPropertiesAutoRule>())
            {
                return false;
            }

            base.When();

            var networks = FactLocator.Resolve<Network>(this).ToList();
            foreach (var network in networks)
            {
                WhenResults.Add(new RuleConstraint(network, this));
            }

            var whenResults = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();
            var changedPowerSupplieRedundanyProperty = whenResults != null && whenResults.Any();

            // The predicate accepts every device, so a single changed network causes all devices
            // to be visited.
            if (networks.Any() || changedPowerSupplieRedundanyProperty)
            {
                IterateDevices(d => true);
            }

            return true;
        }

        #endregion
    }
}
