/*
 * Error rule that walks every rack and slot of the selected Sidoor device and asks the product
 * service whether each plugged module's order number may sit in its slot. Each rejected slot adds
 * its own violation naming that slot and retracts the device.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    public class ModuleInWrongSlotRule : BaseDeviceRule
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = Cyravex.Rule.RuleTypes.Error;
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, ISolutionGraph deviceGraph)
        {
            // The false flag, the device type and the graph go to AllowToSelectSlot unchanged;
            // empty slots never reach this check.
            if(!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
            {
                ConstraintViolations.Add(
                    new()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { currentSlot.Name }
                    });
                FactLocator.Retract(device);
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // A null device ends the rule with no violation.
            if(null == device)
                return;

            // Covers all racks of the device, not only the first as the incomplete and circuit
            // breaker rules do.
            var racks = device.GetArticlesAll<Rack>(deviceGraph);

            foreach(var rack in racks)
            {
                var slots = rack.GetSlots(deviceGraph);

                foreach(var slot in slots)
                {
                    var moduleSlot = deviceGraph.GetModule(slot);
                    if(null != moduleSlot)
                    {
                        CheckModuleSlotPosition(slot, moduleSlot, device, deviceGraph);
                    }
                }
            }
        }

        public override bool When() =>
            base.When() && IterateDevices(d => "Sidoor" == d.DeviceTypeId);
    }
}
