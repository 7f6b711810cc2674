/*
 * Reports an error when, on a failsafe ET200M device, a module without the IsFailsafe property
 * sits at a higher slot position than the rightmost SIL3 failsafe module. Failsafe modules are
 * gathered from all racks of the device, while non-failsafe candidates come from its first rack
 * only. On a hit, the first offending module is attached to the violation, and the device and its
 * graph are retracted from the fact locator.
 */
using System.Linq;
using String = System.String;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class NotFailsafeRightOfFailsafeModulesRule : BaseDeviceRuleEt200M
    {
        public NotFailsafeRightOfFailsafeModulesRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            if (!device["Failsafe"].IsTruthy())
            {
                return;
            }

            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(device,
                "IsFailsafe",
                deviceGraph, ProductService).ToList();

            if (!modules.Any())
            {
                return;
            }

            // Only "Sil3" sets the boundary; failsafe modules of any other FailsafeType, or of
            // none, are ignored.
            var modulesWithFailsafeSil3 = modules.Where(m => m["FailsafeType"] as String == "Sil3").ToList();

            if (!modulesWithFailsafeSil3.Any())
            {
                return;
            }

            var rack = deviceGraph.GetRacks(device).FirstOrDefault();

            if (null == rack)
            {
                return;
            }

            // The list is non-empty here, so Max always has an element. SIL3 modules at positions
            // 4 and 6 give 6, so a non-failsafe module at 7 is reported.
            var rightMostFsSlot = modulesWithFailsafeSil3.Max(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack);

            var plugged = rack.GetPluggedModules(deviceGraph);
            var moreRightThanFsMods = plugged.Where(mod => !ProductService.GetArticlePropertyValue(mod.Mlfb,"IsFailsafe").AsBool());
            var nonFsMods = moreRightThanFsMods.Where(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack > rightMostFsSlot);

            // Only the first match in enumeration order is reported, even when several modules
            // qualify.
            var nonFsMod = nonFsMods.FirstOrDefault();
            if (null == nonFsMod)
            {
                return;
            }
            
            //There is NonFailsafe Module right of FailsafeModule, due to Rule -> Error
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = new object[] {nonFsMod}
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);

        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
