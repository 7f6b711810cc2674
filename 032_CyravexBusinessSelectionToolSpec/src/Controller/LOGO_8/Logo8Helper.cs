using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.Controller.LOGO_8
{
  /// <summary>
  /// Builds the fixed LOGO! 8 layout: one central rack with a PS slot and twelve IO slots.
  /// </summary>
  public class Logo8Helper
  {
    private static readonly string RackType = "Central";
    /// <summary>
    /// This count includes the PS slot, so 13 gives PS plus IO slots "0" to "11".
    /// </summary>
    private const int SlotCountCentralRack = 13;

    public static void CreateConcreteRackAndSlots(Device device, ISolutionGraph graph)
    {
      CreateConcreteRackAndSlots(graph, device);
    }

    /// <summary>
    /// Creates grid rack for the given device and adds all matching concrete slots for the rack
    /// </summary>
    private static void CreateConcreteRackAndSlots(ISolutionGraph solutionGraph, Device device)
    {
      var rack = CreateNewRack(solutionGraph, device, RackType);
      AddConcreteSlots(solutionGraph, rack);
    }

    /// <summary>
    /// Creates one rack with given RackType. Rack is connected to given device.
    /// </summary>
    /// <param name="solutionGraph">Solutiongraph to add rack to.</param>
    /// <param name="device">Device holding rack</param>
    /// <param name="rackType">Type of rack (e.g. central)</param>
    /// <returns>Returns created rack</returns>
    private static Rack CreateNewRack(ISolutionGraph solutionGraph, Device device, string rackType)
    {
      var rack = SolutionFactory.CreateRack("6ES5710-8MA11");
      rack.ProposedOrderQuantity = 0;
      // The rack inherits the device's order flag, while its proposed quantity stays 0.
      rack.IsOrder = device.IsOrder;
      rack.RackType = rackType;
      // The rack is attached to the device at index 0.
      device.Add(rack, solutionGraph, 0);
      return rack;
    }

    /// <summary>
    /// Creates all concrete slots needed for Logo Module, i.e. for central rack 1 slot for
    /// system interaction and 12 slots for IOs.
    /// </summary>
    /// <param name="solutionGraph">Solutiongraph to add slots to</param>
    /// <param name="rack">Rack slots belong to</param>
    private static void AddConcreteSlots(ISolutionGraph solutionGraph, Rack rack)
    {
      var slots = new List<Slot>();
      slots.Add(SolutionFactory.CreateSlot("PS"));
      // The loop starts at 1 because the PS slot already takes the first place. Names are shifted
      // by one, so i = 1 gives "0" and i = 12 gives "11".
      for (int i = 1; i < SlotCountCentralRack; i++)
      {
        slots.Add(SolutionFactory.CreateSlot($"{i - 1}"));
      }

      // All slots are added in one call, in list order.
      rack.Add(slots.ToArray(), solutionGraph);
    }
  }
}
