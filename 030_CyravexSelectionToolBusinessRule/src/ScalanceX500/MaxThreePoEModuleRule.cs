/*
 * Error rule that flags a ScalanceX500 device carrying more than three modules of the
 * PowerOverEthernet article group in its racks. When selects matching devices through
 * IterateDevices. OnDeviceSelected counts the plugged modules, records a violation that carries
 * the limit, and retracts the device and its graph from the fact store.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500
{
    public class MaxThreePoEModuleRule : BaseDeviceRuleScalanceX500
    {
        private const int MaxPoEModuleCount = 3;

        public MaxThreePoEModuleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device) return;

            var pluggedModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "PowerOverEthernet", deviceGraph, ProductService);

            // Exactly three modules passes. Example: four plugged modules gives 4 > 3, which is a
            // violation.
            if(pluggedModules.ToList().Count <= MaxPoEModuleCount) return;

             ConstraintViolations.Add(new RuleConstraintViolation {Object = device, Rule = this, InvolvedObjects = new object[] { MaxPoEModuleCount } });

            // Both the device and its graph are retracted, so neither stays in the fact store once
            // the violation is recorded.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }
    }
}
