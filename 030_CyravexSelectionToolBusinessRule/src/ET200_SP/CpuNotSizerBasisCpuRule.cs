/*
 * Warns when an ET200SP device created by the sizer has a module in a first rack slot whose
 * article number does not begin with the CPU article number stored by the sizer. The rule works in
 * two phases. OnDeviceSelected only records qualifying graphs in WhenResults, and Then does the
 * comparison for each recorded graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class CpuNotSizerBasisCpuRule : BaseDeviceRule
    {
        public CpuNotSizerBasisCpuRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Both CreatedBySizer and SizerBasisCpuMlfb keys must be present. Only their presence
            // is tested here; the value is read in Then.
            if (!device.ContainsKey("CreatedBySizer"))
            {
                return;
            }

            if (!device.ContainsKey("SizerBasisCpuMlfb"))
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = GetDevice(deviceGraph);

                string sizerCpuMlfb = GraphPropertiesHelper.GetStringProperty(device, "SizerBasisCpuMlfb");
                if (string.IsNullOrEmpty(sizerCpuMlfb))
                {
                    continue;
                }

                // Dots and dashes are removed from the stored number, but only dashes from module
                // numbers below. For example, a stored 12-34.5 becomes 12345 and matches a module
                // 12-345x once its dashes are dropped.
                string sizerCpuMlfbBasis = sizerCpuMlfb.Replace(".", string.Empty).Replace("-", string.Empty);

                var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
                if (!racks.Any())
                {
                    continue;
                }

                // Only slots at position 1 of each unplugged rack are examined. A missing rack,
                // slot or module ends the check for that graph without a violation.
                var firstSlots = racks.SelectMany(rack => rack.GetSlots(deviceGraph, slot => slot.SlotPositionInRack == 1)).ToList();
                if (!firstSlots.Any())
                {
                    continue;
                }

                var modulesInFirstSlot = firstSlots.Select(slot => slot.PluggedModule(deviceGraph))
                    .Where(item => null != item).ToList();
                if (!modulesInFirstSlot.Any())
                {
                    continue;
                }

                // One first-slot module with a differing prefix is enough for a single violation
                // on the device. The comparison is culture-invariant and case-sensitive.
                if (modulesInFirstSlot.Any(item => !item.Mlfb.Replace("-", string.Empty)
                    .StartsWith(sizerCpuMlfbBasis, StringComparison.InvariantCulture)))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                }
            }
        }
    }
}
