/*
 * Emits an acknowledgeable Info notice for an ET200_SP device that has article 6ES7155-6AR01-0AN0
 * plugged together with at least one EnergyMeter module outside the Siplus group. The work is
 * split into two phases. OnDeviceSelected only gathers the matching objects into a four-element
 * array and stores it as a RuleConstraint in WhenResults. Then reads those arrays back and turns
 * each one into a violation, so the array layout is the contract between the two phases.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class EnergyMeterAddressSpaceChangedRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public EnergyMeterAddressSpaceChangedRule()
        {
            this.RuleType = RuleTypes.Info;
        }
        /// <summary>
        /// <see cref="IRuleBase.OnDeviceSelected"/>
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = this.GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            // Modules are matched by exact article number, and the first match is stored as gsd.
            var gsd = pluggedModules.FirstOrDefault(module => module.Mlfb == "6ES7155-6AR01-0AN0");

            if (gsd == null)
            {
                return;
            }

            var energyMeters = pluggedModules.Where(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter") && !this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Siplus"));

            var energyMeterModules = energyMeters.ToList();

            if (!energyMeterModules.Any())
            {
                return;
            }

            // Slot layout: 0 is the device graph, 1 the device, 2 the energy meter list and 3 gsd;
            // IterateWhenResults checks these same positions and types.
            this.WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, energyMeterModules, gsd }, this));
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            var results = this.GetWhenResultObjects<object[]>();

            this.IterateWhenResults(results);
        }

        private void IterateWhenResults(IEnumerable<object[]> whenResultArrays)
        {
            // An array is skipped silently, without an error, if it has a different length, holds
            // a wrong type at any position, or has an empty meter list.
            foreach (var array in whenResultArrays)
            {
                if (array.Length != 4)
                {
                    continue;
                }

                if (array[0] is not ISolutionGraph deviceGraph)
                {
                    continue;
                }

                if (array[1] is not Device device)
                {
                    continue;
                }

                if (array[2] is not IEnumerable<Module> energyMeterList)
                {
                    continue;
                }

                var energyMeters = energyMeterList.ToList();

                if (!energyMeters.Any())
                {
                    continue;
                }

                if (array[3] is not Module gsd)
                {
                    continue;
                }

                // The involved objects are the gsd module and the article number of the first
                // energy meter, not the meter module itself.
                var violation = new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = [gsd, energyMeters.FirstOrDefault()?.Mlfb]
                };

                this.ConstraintViolations.Add(violation);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
