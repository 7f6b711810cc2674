/*
 * Makes each ET 200iSP rack hold two power supply slots when the device's RedundantPowerSupply is
 * true, and one otherwise. A surplus is handled by removing the slot at index 1 of the
 * position-sorted list, together with its module, and moving later slots down. A missing slot is
 * created by Helper.CreatePowerSupplySlot directly after the first one, using the same Name, once
 * later slots have moved up. Unlike the interface module slot enforcer, no module is copied into
 * the new slot.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Enforcers;

/// <inheritdoc />
internal class RedundantPowerSupplySlotEnforcer : IEnforcer
{
  /// <inheritdoc />
  public string OldRuleId => null;

  /// <inheritdoc />
  public PriorityGroup PriorityGroup => PriorityGroups.Slot;

  /// <inheritdoc />
  public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
  {
    IEnumerable<ExistsRackResult<IEt200IspDevice>> cohabitantConfiguredResults = results.Of<ExistsRackResult<IEt200IspDevice>>();
    
    foreach (ExistsRackResult<IEt200IspDevice> result in cohabitantConfiguredResults)
    {
      AdjustSlots(graph, result.Device, result.Rack);
    }
  }
  
  private static void AdjustSlots(ISolutionGraph graph, IEt200IspDevice device, IRack rack)
  {
    // The ordering makes index 0 the first power supply slot and index 1 the second.
    List<ISlot> slots = rack.Slots
      .Where(s => Helper.IsPowerSupplySlot(s.SolutionSlot))
      .OrderBy(s => s.SlotPositionInRack)
      .ToList();
    int currentSlotsCount = slots.Count;

    int expectedSlotsCount = device.RedundantPowerSupply ? 2 : 1;
    if (expectedSlotsCount == currentSlotsCount) { return; }

    if (expectedSlotsCount < currentSlotsCount)
    {
      // Only one slot is removed per run. With three slots and one expected, two remain
      // afterwards.
      const int ramaSlotPosition = 1;
      Slot slotToRemove = slots[ramaSlotPosition].SolutionSlot;
      RemoveSlot(graph, rack, slotToRemove);
    }
    else
    {
      // Example: a first power supply slot at position 2 makes the new slot take position 3, and
      // the slot formerly at 3 moves to 4.
      int position = slots[0].SlotPositionInRack + 1;

      // Positions only grow, so the lazy filter still matches the same slots while they are
      // shifted.
      IEnumerable<ISlot> slotsToShift = rack.Slots.Where(s => s.SlotPositionInRack >= position);
      foreach (ISlot slot in slotsToShift)
      {
        slot.SolutionSlot.SlotPositionInRack += 1;
      }

      Helper.CreatePowerSupplySlot(graph, rack.SolutionRack, slots[0].Name, position);
    }
  }
  
  /// <summary>
  /// Removes the slot's module and then the slot, and moves every slot that was to the right of it
  /// down by one.
  /// </summary>
  private static void RemoveSlot(ISolutionGraph graph, IRack rack, Slot slotToRemove)
  {
    Module module = graph.GetModule(slotToRemove);
    if (module != null)
    {
      graph.Remove(module);
    }
    graph.Remove(slotToRemove);

    foreach (ISlot slot in rack.Slots.Where(s => s.SlotPositionInRack > slotToRemove.SlotPositionInRack))
    {
      slot.SolutionSlot.SlotPositionInRack -= 1;
    }
  }
}
