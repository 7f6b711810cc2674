/*
 * Reports an error for each occupied slot of a SitopPsu8600 device whose module the product
 * service does not allow in that slot. When narrows the devices to that type after the base checks
 * pass. OnDeviceSelected walks the device's unplugged racks and their slots, skips empty slots and
 * hands each module to CheckModuleSlotPosition.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    /// <summary>
    /// Rule that checks if sitop PSU 8600 with PNF & NF module is in the wrong slot
    /// </summary>
    public class ModuleInWrongSlotRule : BaseDeviceRule
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = RuleTypes.Error;
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, ISolutionGraph deviceGraph)
        {
            // check if the slot is allowed for the module
            if (ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph) == false)
            {
                // The slot name goes into InvolvedObjects so the violation identifies the failing
                // slot, not just the device.
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { currentSlot.Name } });
                // The device is retracted after each failing slot, so a device with two bad slots
                // gets two violations and two retract calls.
                FactLocator.Retract(device);
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // get the racks of the device
            foreach (Rack rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                foreach (Slot slot in rack.GetSlots(deviceGraph))
                {
                    // skip empty slots
                    Module slotContent = deviceGraph.GetModule(slot);
                    if (null == slotContent)
                    {
                        continue;
                    }

                    CheckModuleSlotPosition(slot, slotContent, device, deviceGraph);
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Exact, case-sensitive match on the type id.
            return IterateDevices(d => ("SitopPsu8600" == d.DeviceTypeId));
        }
    }
}
