/*
 * Reports an error for each ScalanceX300 module that sits in a slot AllowToSelectSlot rejects. For
 * every unplugged rack of a matched device whose type has slot types in the product data, each
 * slot holding a module is passed to CheckModuleSlotPosition. On a rejection it collects the
 * module's assignable slot names that also occur in that rack's structure. It then adds a
 * violation naming the module, the current slot and that list, and retracts the device through
 * FactLocator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Text;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300
{
    public class ModuleInWrongSlotRule : BaseDeviceRule
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            foreach (var unpluggedRack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var rackType = unpluggedRack.RackType;
                // The slot types for this rack's Mlfb, device type and rack type form the rack
                // structure. An empty list means none of the rack's slots are checked.
                var rackStructure = ProductService.GetSlotTypes(unpluggedRack.Mlfb, device.DeviceTypeId, rackType).ToList();
                if (rackStructure.Any())
                {
                    var slots = unpluggedRack.GetSlots(deviceGraph);
                    foreach (var currentSlot in slots)
                    {
                        var module = deviceGraph.GetModule(currentSlot);
                        // Empty slots are not checked.
                        if (null != module)
                        {
                            CheckModuleSlotPosition(currentSlot, module, device, rackStructure, deviceGraph);
                        }
                    }
                }
            }
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, IEnumerable<SlotType> rackStructure, ISolutionGraph deviceGraph)
        {
            if(null == module)
            {
                // Guards direct calls; OnDeviceSelected already skips null modules.
                throw new RuleException(this, "module is null");
            }
            if(!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
            {
                // GetSlotAssignment lists the slots the module may use, and only those whose
                // SlotId appears in this rack's structure are named. Each name is followed by ",
                // ", so matches A and B give "A, B, ".
                var availableSlot = ProductService.GetSlotAssignment(module.Mlfb);
                var slotNames = new StringBuilder();

                // With no assignment the violation is still added, with an empty slot list.
                if (availableSlot != null)
                {
                    var availableSlots = rackStructure.ToList();

                    foreach (var possibleSlotType in availableSlot)
                    {
                        var match = availableSlots.Where(slotType => slotType.SlotId == possibleSlotType.SlotId).FirstOrDefault();

                        if (match != null)
                        {
                            slotNames.Append(possibleSlotType.SlotName + ", ");
                        }
                    }
                }

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[]
                     {
                        module,
                        currentSlot.Name,
                        slotNames.ToString()
                     }
                    });
                    // Retraction happens per violation, and the loop in OnDeviceSelected goes on
                    // checking the remaining slots.
                    FactLocator.Retract(device);
            }
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX300" == d.DeviceTypeId);
        }
    }
}
