/*
 * Raises an error for a failsafe ET200_S device when any module of article group
 * InterfacemoduleNoFailsafe is plugged in its racks. When passes only after the base check
 * succeeds, and then hands an ET200_S type filter to IterateDevices. For each selected device
 * graph, OnDeviceSelected skips devices that are not failsafe or whose FailsafeType is
 * SolutionLocal. Otherwise it looks up the non-failsafe interface modules.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class StandardInterfacemoduleDevicePrRule : BaseDeviceRuleEt200S
    {
        public StandardInterfacemoduleDevicePrRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return;
            if (device["Failsafe"].IsFalsy()) return;         //when it is no failsafe device, there is nothing to check
            if (device["FailsafeType"] as string == "SolutionLocal") return;       //Failsafe type SolutionLocal should be ignored by this rule
            var interfaceModules =
                device.GetPluggedModulesInRacksByArticleGroup("InterfacemoduleNoFailsafe", deviceGraph,
                    ProductService).ToList();
            if (!interfaceModules.Any()) return;
            // Only the first matching module goes into InvolvedObjects, so a device gets one
            // violation however many such modules are plugged.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this) { InvolvedObjects = new object[] { interfaceModules.First() } });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
