/*
 * Reports an error for each module sitting in a slot that the product data does not allow it in,
 * on S7_300 devices. OnDeviceSelected walks the racks returned by GetArticlesUnplugged. For each
 * rack it fetches the slot types from ProductService, using the rack's order number, device type
 * and rack type, and hands every occupied slot to CheckModuleSlotPosition. That method asks
 * ProductService whether the slot may be selected. If not, it records a violation naming the
 * current slot and the slots the module could use, then retracts the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: ModuleInWrongSlotRule
    /// Check if a slot has been selected which is not defined for this module
    /// </summary>
    [Description("Check if a slot has been selected which is not defined for this module")]
    public class ModuleInWrongSlotRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // get device
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // get unplugged racks of the device
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            foreach (var rack in unpluggedRacks)
            {
                // get the rack type (Central, Expansion, Distributed)
                var rackType = rack.RackType;

                var rackStructure = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rackType).ToList();

                // A rack for which no slot types are known is not checked at all, because the
                // allowed slot names are looked up in this list.
                if (!rackStructure.Any())
                {
                    continue;
                }

                // get all slots
                var slots = rack.GetSlots(deviceGraph);

                foreach (var slot in slots)
                {
                    var module = deviceGraph.GetModule(slot);
                    if (null == module)
                    {
                        continue;
                    }

                    // Check if the module is correctly plugged
                    CheckModuleSlotPosition(slot, module, device, rackStructure, deviceGraph);
                }
            }
        }

        private void CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, IEnumerable<SlotType> rackStructure, ISolutionGraph deviceGraph)
        {
            // Exceptions checks
            if (null == module)
            {
                throw new RuleException(this, "module is null");
            }

            // Slot 0 assignment is not valuable
            if (module.Mlfb == "6ES7195-7KF00-0XA0")
            {
                return;
            }

            // Model essential checks
                if (!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
                {
                    var slotTypes = ProductService.GetSlotAssignment(module.Mlfb);
                    var correctSlotPosition = new System.Text.StringBuilder();

                    // Builds the hint text from the module's slot assignments, keeping only those
                    // whose SlotId exists in this rack's structure. Example: assignments named A
                    // (id 4) and B (id 9) on a rack that has only id 4 give "A, ", trailing
                    // separator included. If none match or slotTypes is null, the text is empty.
                    if (slotTypes != null)
                    {
                        var slotTypeList = rackStructure.ToList();
                        foreach (var possibleSlotType in slotTypes)
                        {
                            var correctSlotType = slotTypeList.Where(slotType => slotType.SlotId == possibleSlotType.SlotId).FirstOrDefault();
                            if (correctSlotType != null)
                            {
                                correctSlotPosition.Append(possibleSlotType.SlotName + ", ");
                            }
                        }
                    }

                    // InvolvedObjects carries the current slot name first and the allowed-slot
                    // text second.
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { currentSlot.Name, correctSlotPosition.ToString() }
                    });
                    // The device is retracted once per misplaced module, so several wrong slots
                    // produce several violations and several retractions.
                    FactLocator.Retract(device);
                }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
