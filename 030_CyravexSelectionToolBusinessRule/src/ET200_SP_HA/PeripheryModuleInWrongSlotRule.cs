/*
 * Reports an error when an electronic module or terminal block cover is plugged into a slot that
 * the helper does not classify as a periphery module slot. When waits for the auto-rule gate,
 * drives OnDeviceSelected through IterateDevices, and marks itself done. Slots of all unplugged
 * racks are scanned in ascending order. The first misplaced module adds one violation, retracts
 * the device and its graph, and ends the scan.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;
using System;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class PeripheryModuleInWrongSlotRule : BaseDeviceRuleEt200SpHa
    {
        public PeripheryModuleInWrongSlotRule()
        {
            RuleType = RuleTypes.Error;
        }

        private bool HasPeripheryModule(ISolutionGraph deviceGraph, Slot slot)
        {
            var mod = slot.PluggedModule(deviceGraph);
            // An empty slot never counts as holding a periphery module.
            if (mod == null)
            {
                return false;
            }

            return IsMemberOfArticleGroup(mod, "ElectronicModule") ||
                   IsMemberOfArticleGroup(mod, "TerminalblockCover");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var dev = GetDevice(deviceGraph);

            foreach (var slot in dev.GetArticlesUnplugged<Rack>(deviceGraph).SelectMany(r => r.GetSlots(deviceGraph, descending: false)))
            {
                var isPsModuleSlot = Et200SpHaHelper.IsPeripheryModuleSlot(slot);
                if (HasPeripheryModule(deviceGraph, slot) && isPsModuleSlot == false)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = dev,
                        Rule = this
                    });

                    FactLocator.Retract(dev);
                    FactLocator.Retract(deviceGraph);

                    return;
                }
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            if (!IsDone<AllAutoRulesCompletedRule>()) return false;
            // The result is dropped, so the rule is marked done and When returns true even with no
            // matching device.
            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);

            MarkAsDone<PeripheryModuleInWrongSlotRule>();

            return true;           
        }
    }
}
