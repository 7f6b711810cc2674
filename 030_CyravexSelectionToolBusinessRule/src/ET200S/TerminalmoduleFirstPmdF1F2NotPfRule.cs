/*
 * Requires that, in an ET200_S device, the PmdF1 or PmdF2 power module in the lowest rack slot
 * carries an accessory of article group TMPmdF1_2. The work runs in two phases. OnDeviceSelected
 * only queues a [deviceGraph, device] pair into WhenResults. Then unpacks each pair, finds the
 * power modules, and adds an error with retraction when the first one lacks that accessory.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class TerminalmoduleFirstPmdF1F2NotPfRule : BaseDeviceRuleEt200S
    {
        public TerminalmoduleFirstPmdF1F2NotPfRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return;
            // The pair order matters: Then reads index 0 as the graph and index 1 as the device.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // A missing global solution graph aborts the whole Then pass with an exception before
            // any device is checked.
            if (solutionGraph == null) throw new NullReferenceException("solutionGraph");
            foreach (var whenResult in GetWhenResultObjects<object[]>())
            {
                // Entries that are not two-element arrays, or whose items have other types, are
                // silently skipped.
                if (whenResult.Length != 2) continue;
                var deviceGraph = whenResult[0] as ISolutionGraph;
                var device = whenResult[1] as Device;
                if (deviceGraph == null || device == null) continue;

                // Sorting by SlotPositionInRack makes First() the power module in the lowest slot;
                // e.g. with modules at positions 4 and 9, the one at 4 is checked.
                var pmdF1F2 = device.GetPluggedModulesInRacksByArticleGroups(new[] { "PowermodulePmdF1", "PowermodulePmdF2" }, deviceGraph, ProductService, false).OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack);
                if (!pmdF1F2.Any()) continue;

                // Only that first module is inspected; later PmdF1/PmdF2 modules without the
                // terminal raise nothing.
                if (pmdF1F2.First().GetAccessories(deviceGraph).Any(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "TMPmdF1_2"))) continue;
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
