/*
 * Warns when an ET200_ISP device has no module of the ElectronicModule article group plugged in
 * any of its racks.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class NoElectronicModulePluggedRule : BaseDeviceRuleEt200Isp
    {
        public NoElectronicModulePluggedRule()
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
 
            var modules =
                SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "ElectronicModule",
                    deviceGraph, ProductService);
            // A null result from the helper is treated like an empty one. Unlike the error rules
            // in this folder, this rule retracts no facts.
            if (modules is null || !modules.Any())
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
