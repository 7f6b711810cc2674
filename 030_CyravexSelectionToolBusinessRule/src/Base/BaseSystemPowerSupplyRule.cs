using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseSystemPowerSupplyRule : PureBaseDeviceRule
{
    public BaseSystemPowerSupplyRule()
    {
        RuleType = "Error";
    }
    
    protected enum SlotNearby
    {
        Predecessor, Successor
    }
    
    /// <summary>
    /// Valid when the acting module is absent, when the neighbouring slot holds a power supply, or
    /// when the module reports a direct voltage connection.
    /// </summary>
    protected bool IsValidConfiguration(Device device, SlotNearby slotPositionToLookFor, string groupOfActingModule)
    {
        var actingSlot = SlotOfModule(device, groupOfActingModule, out var pluggedModule);

        if (actingSlot is null)
            return true; //Group isn't plugged in -> no error
        
        var slotOfPowerSupply = GetSlotNearby(slotPositionToLookFor, actingSlot);
        
        return HasPowerSupply(slotOfPowerSupply) ||   // has power supply close to the module
               VoltageConnected(pluggedModule);  // has direct connection to a source of voltage
    }

    /// <summary>
    /// Provides the slot where a module of the given group is plugged 
    /// </summary>
    private Slot? SlotOfModule(Device fromDevice, string moduleGroup, 
        out Module? pluggedModule)
    {
        // Only the first unplugged rack is searched; a device without a rack yields no slot.
        var slot =
            fromDevice.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault()
                ?.GetSlot(SolutionGraph, hasModuleOfGroup);

        bool hasModuleOfGroup(Slot slot)
        {
            // Order numbers from empty slots are passed as null; whatever the service returns for
            // null decides the match.
            return ProductService!.IsMemberOfArticleGroup(slot.PluggedModule(SolutionGraph)?.Mlfb,
                moduleGroup);
        }

        pluggedModule = slot?.PluggedModule(SolutionGraph);
        return slot;
    }

    /// <summary>
    /// Test if the slot has a module of group PowerSupply plugged
    /// </summary>
    private bool HasPowerSupply(Slot? inSlot)
    {
        // An empty neighbour, for example at the rack edge, passes null to the group check.
        return ProductService!.IsMemberOfArticleGroup(inSlot?.PluggedModule(SolutionGraph)?.Mlfb, "PowerSupply"); 
    }

    /// <summary>
    /// Provides either the predecessor or the successor to the provided slot, depending on the enumeration value
    /// </summary>
    private Slot? GetSlotNearby(SlotNearby place, Slot ofSlot)
    {
        return place switch
        {
            SlotNearby.Predecessor => ofSlot.GetPredecessorSlot(SolutionGraph),
            SlotNearby.Successor => ofSlot.GetSuccessorSlot(SolutionGraph),
            _ => throw new ArgumentOutOfRangeException(nameof(place), place, null)
        };
    }
    
    /// <summary>
    /// Test if the provided module encapsulates the info that it has a direct voltage connection from a power source
    /// </summary>
    private static bool VoltageConnected(Module? module)
    {
        // Receives null when no module was found.
        return module.GetKeyValueAsBool("SupplyVoltageConnected");
    }
}
