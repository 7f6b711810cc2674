/*
 * Warns when an ET200S device has no module of article group "Interfacemodule" plugged in its
 * racks, and treats a null result from SolutionProductHelper like an empty one. When limits the
 * rule to devices with DeviceTypeId "ET200_S" after the base condition holds.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class NoInterfaceModuleRule: BaseDeviceRuleEt200S
    {
        public NoInterfaceModuleRule()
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

            var interfaceModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService);
            if (interfaceModules == null || !interfaceModules.Any())
            {
                // The violation names the device itself, since there is no module to point at.
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
