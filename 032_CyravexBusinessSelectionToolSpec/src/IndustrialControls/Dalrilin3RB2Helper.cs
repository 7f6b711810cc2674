/*
 * Adds one central rack to a device and fills it with two slots, the first named for the
 * evaluation unit and the second for the current transformer. Both public entry points create the
 * rack through CreateNewRack, which builds it with SolutionFactory, copies the device's order flag
 * and attaches it to the device in the graph. The slots are then added to that rack. Each entry
 * point returns the device's unplugged racks as the graph reports them after the additions.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Specific.IndustrialControls;

public static class Dalrilin3RB2Helper
{
    
    private static readonly string RackType = "Central";

     public const string CurrentTransformerSlotName = "IM";
     public const string EvaluationUnitSlotName = "GG";
     private const int SlotCountCentralRack = 2;

     private static void AddConcreteSlots(ISolutionGraph solutionGraph, Rack rack)
     {
         var slots = new List<Slot>();

         for (var i = 0; i < SlotCountCentralRack; i++)
         {
             // Index 0 becomes GG and index 1 becomes IM, so with SlotCountCentralRack at 2 the
             // order is evaluation unit, then current transformer.
             var slotName = i == 0 ? EvaluationUnitSlotName : CurrentTransformerSlotName;
             slots.Add(SolutionFactory.CreateSlot(slotName));
         }

         rack.Add(slots.ToArray(), solutionGraph);
     }
     
     
    public static IEnumerable<Rack> CreateConcreteRacksAndSlots(Device device, ISolutionGraph graph)
    {

        // Only swaps the argument order to reach the private overload.
        return CreateConcreteRacksAndSlots(graph, device);
    }
    
    private static IEnumerable<Rack> CreateConcreteRacksAndSlots(ISolutionGraph solutionGraph, Device device)
    {
        var emptyRack = CreateNewRack(solutionGraph, device, RackType);
        AddConcreteSlots(solutionGraph, emptyRack);

        return device.GetArticlesUnplugged<Rack>(solutionGraph);
    }

     private static Rack CreateNewRack(ISolutionGraph solutionGraph, Device device, string rackType)
     {
         var rack = SolutionFactory.CreateRack("TST_0000010-DALRILIN-3RB2");
         // The proposed quantity starts at zero, and IsOrder follows the device so the rack shares
         // the device's order state.
         rack.ProposedOrderQuantity = 0;
         rack.IsOrder = device.IsOrder;
         rack.RackType = rackType;
         device.Add(rack, solutionGraph);

         return rack;
     }

     /// <summary>
     /// Does the same work as the private CreateConcreteRacksAndSlots, with the slot loop written
     /// inline instead of calling AddConcreteSlots.
     /// </summary>
     public static IEnumerable<Rack> CreateRacksAndSlots(ISolutionGraph solutionGraph, Device device)
     {
         var emptyRack = CreateNewRack(solutionGraph, device, RackType);

         var slots = new List<Slot>();

         for (var i = 0; i < SlotCountCentralRack; i++)
         {
             var slotName = i == 0 ? EvaluationUnitSlotName : CurrentTransformerSlotName;
             slots.Add(SolutionFactory.CreateSlot(slotName));
         }

         emptyRack.Add(slots.ToArray(), solutionGraph);

         return device.GetArticlesUnplugged<Rack>(solutionGraph);
     }
 
}
