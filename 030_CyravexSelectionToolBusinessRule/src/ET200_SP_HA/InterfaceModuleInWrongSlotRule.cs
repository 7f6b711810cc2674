/*
 * Flags an ET200_SP_HA device when an interface module, an interface module cover or one specific
 * test article sits in a slot that is not an interface module slot. It runs only after
 * AllAutoRulesCompletedRule is done and marks itself done once its preconditions pass.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class InterfaceModuleInWrongSlotRule : BaseDeviceRuleEt200SpHa
    {
        public InterfaceModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// An empty slot counts as having no interface module.
        /// </summary>
        private bool HasInterfaceModule(ISolutionGraph deviceGraph, Slot slot)
        {
            var module = slot.PluggedModule(deviceGraph);
            if (null == module)
            {
                return false;
            }

            return IsMemberOfArticleGroup(module, "Interfacemodule") ||
                   IsMemberOfArticleGroup(module, "InterfacemoduleCover") ||
                   module.Mlfb == "TST_0000016-ET-200-SP-HA";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // Scans every slot of every rack. The first misplaced module produces a single
            // violation, retracts both the device and its graph through FactLocator, and ends the
            // scan, so later slots are not checked.
            foreach (var slot in device.GetArticlesUnplugged<Rack>(deviceGraph).SelectMany(r => r.GetSlots(deviceGraph, false)))
            {
                var slotIsIm = Et200SpHaHelper.IsInterfaceModuleSlot(slot);
                if (!HasInterfaceModule(deviceGraph, slot) || slotIsIm)
                {
                    continue;
                }

                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }

            // The IterateDevices result does not affect the return value.
            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
            MarkAsDone<InterfaceModuleInWrongSlotRule>();
            return true;
        }
    }
}
