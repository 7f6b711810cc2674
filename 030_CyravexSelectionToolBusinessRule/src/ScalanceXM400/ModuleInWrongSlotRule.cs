/*
 * Reports an error for each module on a ScalanceXM400 rack whose slot the product service does not
 * allow for that module's Mlfb. OnDeviceSelected walks every unplugged rack and each occupied
 * slot, and hands each module to CheckModuleSlotPosition. When the slot is refused, that method
 * records a violation carrying the module, the slot name and a text listing the permitted slot
 * names that exist on this rack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400
{
    public class ModuleInWrongSlotRule : BaseDeviceRuleScalanceXm400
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

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in racks)
            {
                var rackType = rack.RackType;
                // A rack with no slot types for its Mlfb, device type and rack type is skipped
                // entirely, so none of its modules are checked.
                var rackStructure = ProductService.GetSlotTypes(rack.Mlfb,
                    device.DeviceTypeId, rackType).ToList();
                if (!rackStructure.Any())
                {
                    continue;
                }

                var slots = rack.GetSlots(deviceGraph);
                foreach (var currentSlot in slots)
                {
                    // Slots without a module are skipped, which keeps null away from
                    // CheckModuleSlotPosition.
                    var module = deviceGraph.GetModule(currentSlot);
                    if (null == module)
                    {
                        continue;
                    }

                    CheckModuleSlotPosition(currentSlot, module, device, rackStructure, deviceGraph);
                }
            }
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device,
            IEnumerable<SlotType> rackStructure, ISolutionGraph deviceGraph)
        {
            // OnDeviceSelected already filters out empty slots, so this throw is reached only if
            // that filter is removed.
            if (null == module)
            {
                throw new RuleException(this, "module is null");
            }

            var isSlotIdAllowedForModule = ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false,
                device.DeviceTypeId, deviceGraph);

            if (!isSlotIdAllowedForModule)
            {
                var slotAssignment = ProductService.GetSlotAssignment(module.Mlfb);
                var sb = new StringBuilder();
                if (slotAssignment != null)
                {
                    // The hint text keeps only assigned slot names whose SlotId exists in this
                    // rack's structure, each followed by ", ". Two matches A and B give "A, B, ".
                    // A null assignment leaves the text empty.
                    var rackList = rackStructure.ToList();
                    foreach (var possibleSlotType in slotAssignment)
                    {
                        var matchingSlotType = rackList.Where(slotType => slotType.SlotId == possibleSlotType.SlotId).FirstOrDefault();
                        if (matchingSlotType != null)
                        {
                            sb.Append(possibleSlotType.SlotName + ", ");
                        }
                    }
                }

                // InvolvedObjects holds the module, the offending slot name and the hint text, in
                // that order.
                ConstraintViolations.Add(new RuleConstraintViolation
                    { Object = device, Rule = this,
                        InvolvedObjects = new object[]
                        {
                            module, currentSlot.Name,sb.ToString()
                        }
                    });
                // Retraction happens once for each disallowed slot. A device with two misplaced
                // modules therefore gets two violations and two Retract calls.
                FactLocator.Retract(device);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXM400" == d.DeviceTypeId);
        }
    }
}
