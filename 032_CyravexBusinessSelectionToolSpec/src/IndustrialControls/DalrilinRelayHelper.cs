/*
 * Gives a device one central rack with ten slots named "0" to "9". The public method only reorders
 * the arguments for the private one. The private method creates the rack with SolutionFactory,
 * sets a zero proposed quantity and the device's order flag, attaches the rack to the device in
 * the graph, and then adds the slots to it. Nothing is returned to the caller.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Specific.IndustrialControls;

public static class DalrilinRelayHelper
{
   
private static readonly string RackType = "Central";

private const int SlotCountCentralRack = 10;

     public static void CreateConcreteRacksAndSlots(Device device, ISolutionGraph graph)
     {
         CreateConcreteRacksAndSlots(graph, device);
     }
     
     private static void CreateConcreteRacksAndSlots(ISolutionGraph solutionGraph, Device device)
     {
         var emptyRack = CreateNewRack(solutionGraph, device, RackType);
         AddConcreteSlots(solutionGraph, emptyRack);
     }
     
     private static Rack CreateNewRack(ISolutionGraph solutionGraph, Device device, string rackType)
     {
         var rack = SolutionFactory.CreateRack("6ES5710-8MA11");
         rack.ProposedOrderQuantity = 0;
         rack.IsOrder = device.IsOrder;
         rack.RackType = rackType;
         device.Add(rack, solutionGraph);
         return rack;
     }

     private static void AddConcreteSlots(ISolutionGraph solutionGraph, Rack rack)
     {
         var slots = new List<Slot>();

         for (var i = 0; i < SlotCountCentralRack; i++)
         {
             // Names are plain indices, from "0" through "9".
             slots.Add(SolutionFactory.CreateSlot( $"{i}"));
         }

         rack.Add(slots.ToArray(), solutionGraph);
     }
}
