/*
 * Reports an error for an S7_1200 device whose calculated backplane bus current is higher than its
 * calculated maximum. Only devices with at least one "Cpu" module plugged into their racks are
 * checked. A failing device and its graph are retracted from the fact store.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class PowerSupplyNotEnoughRule : BaseDeviceRuleS71200
    {
        public PowerSupplyNotEnoughRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) return;

            var articleGroupNames = new List<string> { "Cpu" };
            var plugged = device.GetPluggedModulesInRacksByArticleGroups(articleGroupNames, deviceGraph, ProductService, false);
            // A device without a plugged CPU produces no violation at all.
            if (null == plugged || !plugged.Any()) return;

            ValueWithUnit currentBus = CalculationService.CalculateValueWithUnit("Limits.BackplaneBusCurrent.Current", device, deviceGraph);
            ValueWithUnit maxBus = CalculationService.CalculateValueWithUnit("Limits.BackplaneBusCurrent.Max", device, deviceGraph);

            // The comparison uses the ValueWithUnit greater-than operator. Equal values, such as
            // 1600 against 1600, pass.
            if (currentBus > maxBus)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                // Both the device and its graph are retracted, so later rules that resolve these
                // facts no longer see this device.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
