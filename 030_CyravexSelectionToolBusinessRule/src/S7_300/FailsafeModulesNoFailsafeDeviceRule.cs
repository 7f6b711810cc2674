/*
 * Reports an error when an S7_300 device whose Failsafe value is falsy still holds rack modules
 * marked by the IsFailsafe article property. CPU modules are excluded from that set, so a failsafe
 * CPU alone does not trigger it. A device that is null, has no modules in racks, or has a truthy
 * Failsafe value returns early. A violation retracts the device and its graph as facts.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleS7300
    {
        public FailsafeModulesNoFailsafeDeviceRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            var articlesPluggedInRacks = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            if (!articlesPluggedInRacks.Any())
            {
                return;
            }
            // A non-falsy Failsafe value means the device is failsafe, so failsafe modules are
            // allowed.
            if (!device["Failsafe"].IsFalsy())
            {
                return;
            }
            // alle Module,die im Gerät Failsafe sind
            IEnumerable<Module> failsafeModules = device.GetPluggedModulesInRacksByArticleProperty("IsFailsafe", deviceGraph, ProductService).Where(m => !ProductService.IsMemberOfArticleGroup(m.Mlfb, "Cpu"));
            if (!failsafeModules.Any())
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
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
