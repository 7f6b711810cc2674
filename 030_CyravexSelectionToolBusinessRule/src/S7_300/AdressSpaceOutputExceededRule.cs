/*
 * Mirrors the input check for output address space. With a Cpu module in a rack, the calculated
 * "Limits.AdressSpaceOut.Current" is compared with "Limits.AdressSpaceOut.Max", and an error
 * carrying the maximum in bytes is recorded when the current value is larger. The device and its
 * graph are then retracted as facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class AdressSpaceOutputExceededRule : BaseDeviceRuleS7300
    {
        public AdressSpaceOutputExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
            {
                return;
            }

            ValueWithUnit v1 = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
            ValueWithUnit v2 = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);
            // Equal values pass; only a strictly larger current value is a violation.
            if (v1 > v2)
            {
                // The constructor form sets the device and the rule, like the initializer used in
                // the input rule.
                ConstraintViolations.Add(new RuleConstraintViolation(device, this) { InvolvedObjects = new object[] { v2.AsUnit(Shared.Units.Unit.Byte) } });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
            
        }
        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_300" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
