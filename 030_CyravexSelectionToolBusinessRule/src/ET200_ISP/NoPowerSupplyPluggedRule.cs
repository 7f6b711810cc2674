/*
 * Warns when an ET200_ISP device has no module of the PowerSupply article group plugged in any of
 * its racks.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class NoPowerSupplyPluggedRule : BaseDeviceRuleEt200Isp
    {
        public NoPowerSupplyPluggedRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var powerSupplyModules =
                SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "PowerSupply", deviceGraph, ProductService);
            // A null helper result counts as no power supply. Nothing is retracted, so the device
            // stays in place.
            if (powerSupplyModules is null || !powerSupplyModules.Any())
            {
                ConstraintViolations.Add(new Rule.RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
