/*
 * Reports modules plugged in slots that ProductService does not allow for them on an S7_1200
 * device. OnDeviceSelected first checks the modules in each rack against that rack's slot types.
 * It then checks modules plugged into other modules that have outgoing slots, using the first
 * rack's slot types. CheckModuleInSlot walks one article's outgoing slots and passes each plugged
 * module to CheckModuleSlotPosition, which builds the violation.
 */
using System.Text;

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class ModuleInWrongSlotRule : BaseDeviceRuleS71200
{
    public ModuleInWrongSlotRule()
    {
        RuleType = "Error";
    }

    private void CheckModuleSlotPosition(
        Slot currentSlot, Module module, Device device, 
        IEnumerable<SlotType> rackStructure, ISolutionGraph deviceGraph)
    {
        // An allowed slot ends the check. Otherwise the message lists the module's assigned slot
        // names that exist in this rack's structure.
        if (ProductService.AllowToSelectSlot(currentSlot, module.Mlfb, false, device.DeviceTypeId, deviceGraph)) return;
        var allowedSlotNames = ProductService.GetSlotAssignment(module.Mlfb);
        var allowedSlotNamesInvolved = new StringBuilder();
        if (allowedSlotNames != null)
        {
            foreach (var possibleSlotType in allowedSlotNames)
            {
                if (possibleSlotType == null)
                {
                    continue;
                }
                var allowedSlotNameInCurrentDevice = rackStructure.Where(slotType =>
                    slotType.SlotId == possibleSlotType.SlotId).FirstOrDefault();
                if (allowedSlotNameInCurrentDevice != null)
                {
                    // Names are joined with a trailing separator, so slots A and B give "A, B, ".
                    // If none match, the text stays empty.
                    allowedSlotNamesInvolved.Append(possibleSlotType.SlotName + ", ");
                }
            }
        }

        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] { currentSlot.Name, allowedSlotNamesInvolved.ToString()}
        });
        FactLocator.Retract(device);
    }
    
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
        foreach (var rack in racks)
        {
            var rackStructureSlots = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId).ToList();
            // Racks with no slot types for this device type are skipped.
            if (rackStructureSlots.Any())
            {
                CheckModuleInSlot(deviceGraph, rack, rackStructureSlots, device);
            }
        }
        foreach (var articleWithSlots in ArticlesWithSlots(deviceGraph, device))
        {
            // Modules plugged under other modules are judged against the first rack's structure;
            // without a rack they are not checked.
            var rack = racks.FirstOrDefault();
            if (rack == null)
            {
                continue;
            }
            var rackStructureSlots = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId).ToList();
            if (rackStructureSlots.Any())
            {
                CheckModuleInSlot(deviceGraph, articleWithSlots, rackStructureSlots, device);
            }
        }
    }
    
    private void CheckModuleInSlot(ISolutionGraph deviceGraph, Article articleWithSlots, IEnumerable<SlotType> rackStructure, Device device)
    {
        var slotsOutgoing = articleWithSlots.GetSlotsOutgoing(deviceGraph);
        foreach (var currentSlot in slotsOutgoing)
        {
            var module = deviceGraph.GetModule(currentSlot);
            // Skips empty slots and slots holding the article whose slots are being walked.
            if (null == module || module == articleWithSlots)
            {
                continue;
            }
            CheckModuleSlotPosition(currentSlot, module, device, rackStructure, deviceGraph);
        }
    }
    
    /// <summary>
    /// Selects the device's modules that expose at least one outgoing slot, so they can host
    /// further modules.
    /// </summary>
    private static IEnumerable<Module> ArticlesWithSlots(ISolutionGraph deviceGraph, Device device)
    {
        return device.GetArticlesNonNetworkWithOrderOnly<Module>(deviceGraph)
            .Where(mod => mod.GetSlotsOutgoing(deviceGraph).Any());
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
