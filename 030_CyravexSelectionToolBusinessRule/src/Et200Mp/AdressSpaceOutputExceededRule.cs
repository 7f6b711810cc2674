/*
 * Reports an error when an ET200_MP device with an Interfacemodule plugged in its racks exceeds
 * its output address space. The current and maximum values both come from the ET200_MP calculation
 * service through the AdressSpaceOut formula keys. The violation carries the maximum in bytes,
 * formatted for the current culture, so it can be shown to the user. After a violation, both the
 * device and its graph are retracted from FactLocator.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class AdressSpaceOutputExceededRule : BaseDeviceRuleEt200Mp
    {
        public AdressSpaceOutputExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (!HasInterfaceModule(deviceGraph, device)) return;

            var addressSpaceCurrentValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Current", device, deviceGraph);
            var addressSpaceMaxValue = CalculationService.CalculateValueWithUnit("Limits.AdressSpaceOut.Max", device, deviceGraph);

            // A current value equal to the maximum passes; only one strictly above it is reported.
            if (addressSpaceCurrentValue <= addressSpaceMaxValue) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { addressSpaceMaxValue.AsUnit(Unit.Byte).AsDisplayValue(CultureInfo.CurrentCulture) } });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        private bool HasInterfaceModule(ISolutionGraph deviceGraph, Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"));
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
