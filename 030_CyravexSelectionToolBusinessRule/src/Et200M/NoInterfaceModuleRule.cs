/*
 * Warns when an ET200M device has no module from the Interfacemodule article group plugged in any
 * of its racks. A null result and an empty result from the helper both count as missing, and the
 * violation carries only the device.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class NoInterfaceModuleRule : BaseDeviceRuleEt200M
    {
        public NoInterfaceModuleRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var interfaceModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                device, "Interfacemodule", deviceGraph, ProductService);

            if (null == interfaceModules || !interfaceModules.Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The base rule's conditions must hold first; only then are devices matched on the
            // ET200_M type id.
            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
