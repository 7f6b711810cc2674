/*
 * Renames and renumbers the slots of every rack under each device whose type id is ET200_ISP. For
 * each rack, the family helper supplies slot names in a fixed order: power supply names, then
 * interface module names, then electronic module names. The names go onto the rack's existing
 * slots by position. Names beyond the existing slots get new slots, and slots left after the last
 * name are unplugged and removed. NeedsRepair reports true whenever such a device exists.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;

namespace Cyravex.Base.Prism.SelectionTool.Services.GraphRepairer;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;

internal class Et200IspGraphRepairer
{
    private readonly ISolutionGraph _graph;
    private readonly IProductService _product;

    public Et200IspGraphRepairer(ISolutionGraph graph, IProductService product)
    {
        _graph = graph;
        _product = product;
    }

    public bool NeedsRepair() => GetDevices().Any();

    public void Repair()
    {
        foreach (var device in GetDevices())
        {
            Repair(device);
        }
    }

    private void Repair(Device device)
    {
        var needsPowerSupply = Helper.NeedsRedundantPowerSupply(device);
        var needsInterfaceModule = Helper.NeedsRedundantInterfaceModule(device);

        // Racks and slots are copied to lists first because adding and removing slots changes the
        // graph during the loop; index always points at the next position in that snapshot.
        foreach (var rack in _graph.GetRacks(device).ToList())
        {
            var slots = rack.GetSlots(_graph).ToList();

            var slotNames = Helper.GetSlotNames(_product, _graph, rack);
            var index = 0;

            foreach (var name in slotNames.PowerSupplySlotNames(needsPowerSupply))
            {
                UpdateSlot(rack, slots, index++, name, "PS");
            }

            foreach (var name in slotNames.InterfaceModuleSlotNames(needsInterfaceModule))
            {
                UpdateSlot(rack, slots, index++, name, "IM");
            }

            foreach (var name in slotNames.ElectronicModuleSlotNames(needsInterfaceModule))
            {
                UpdateSlot(rack, slots, index++, name);
            }

            // Example: five existing slots and names for one power supply, one interface module
            // and two electronic modules leave index at 4, so the fifth slot is removed; with only
            // three slots, the fourth name adds a new slot instead.
            foreach (var slot in slots.Skip(index))
            {
                Helper.UnplugAndRemoveSlot(_graph, slot);
            }
        }
    }

    private void UpdateSlot(Rack rack, IReadOnlyList<Slot> slots, int slotIndex, string name, string? kind = null)
    {
        if (slots.Count > slotIndex)
        {
            var slot = slots[slotIndex];
            slot.Name = name;
            // Electronic module slots pass no kind, so a reused slot keeps whatever Kind it
            // already had.
            if (kind != null)
            {
                slot.SetProperty("Kind", kind);
            }
        }
        else
        {
            var slot = new Slot
            {
                Name = name
            };
            if (kind != null)
            {
                slot.SetProperty("Kind", kind);
            }
            rack.Add(slot, _graph);
        }
    }

    private IEnumerable<Device> GetDevices() => _graph.GetIdentifiables<Device>().Where(d => d.DeviceTypeId == "ET200_ISP");
}
