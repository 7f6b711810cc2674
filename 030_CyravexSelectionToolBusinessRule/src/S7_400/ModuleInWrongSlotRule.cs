/*
 * Flags an S7_400 device when a plugged module sits in a slot that the product service does not
 * allow. OnDeviceSelected walks each rack, reads the module in each of its slots and hands it to
 * CheckModuleSlotPosition. The first module that is refused adds one violation, which names the
 * slot and the allowed slot names, then retracts the device and its graph and ends the scan. When
 * activates the rule only for devices whose DeviceTypeId is "S7_400", and only after the base
 * check passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check if module is in allowed slots
/// </summary>
public class ModuleInWrongSlotRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public ModuleInWrongSlotRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
        {
            var rackTypeId = rack.RackType;
            // Slot types are looked up by the rack's Mlfb, the device type and the rack type.
            var rackStructure = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rackTypeId).ToList();

            // A rack with no slot types is skipped entirely, so its modules are never checked.
            if (rackStructure.Any())
            {
                var slots = rack.GetSlots(deviceGraph, false);

                foreach (var slot in slots)
                {
                    var module = deviceGraph.GetModule(slot);

                    if (null == module)
                    {
                        continue;
                    }

                    // Stopping at the first failure gives at most one violation per device, since
                    // the device and graph have already been retracted.
                    if (CheckModuleSlotPosition(slot, module, device, rackStructure, deviceGraph) == false)
                        return;
                }
            }
        }
    }

    private bool CheckModuleSlotPosition(Slot currentSlot, Module module, Device device, IEnumerable<SlotType> rackStructure, ISolutionGraph deviceGraph)
    {
        if (!ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
        {
            var slotCount = ProductService.GetArticlePropertyValue(module.Mlfb, "SlotCount").AsInt();
            // A module whose SlotCount is above 1 still passes if it may be plugged on the
            // predecessor slot. When there is no predecessor, the current slot is tried again.
            if (slotCount > 1)
            {
                var canPlug = ProductService.AllowToSelectSlot(currentSlot.GetPredecessorSlot(deviceGraph, true) ?? currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph);
                if(canPlug)
                    return true;
            }
            var possibleSlotTypes = ProductService.GetSlotAssignment(module.Mlfb);
            var stringBuilder = new StringBuilder();

            if (null != possibleSlotTypes)
            {
                foreach (var possibleSlotType in possibleSlotTypes)
                {
                    // Only assigned slots whose SlotId also occurs in this rack's structure are
                    // listed. Each name gets ", " appended.
                    var firstOrDefault = rackStructure.Where(slotType => slotType.SlotId == possibleSlotType.SlotId).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        stringBuilder.Append(possibleSlotType.SlotName + ", ");
                    }
                }
            }

            // The slot name and the collected allowed slot names go into InvolvedObjects for the
            // message.
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { currentSlot.Name, stringBuilder.ToString() } });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            // False makes OnDeviceSelected stop checking the remaining slots and racks.
            return false;
        }

        return true;
    }

    /// <summary>
    /// When the project is selected.
    /// </summary>
    /// <returns>IsActive (True: WhenStatement and rules will be active, False: OnProjectSelected actions are done)</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices((d) => "S7_400" == d.DeviceTypeId);
    }
}
