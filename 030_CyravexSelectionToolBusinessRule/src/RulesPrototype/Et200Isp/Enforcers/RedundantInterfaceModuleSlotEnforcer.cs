/*
 * Makes the number of interface module slots in each ET 200iSP rack match the device's
 * RedundantInterfaceModule setting: two when it is true, one otherwise. A surplus slot whose name
 * is not a primary one is removed together with its module, and later slots move down one
 * position. A missing slot is inserted beside the primary slot, later slots move up, and the
 * primary's Mlfb is copied into it with the InitializedByAutoRule flag set.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Enforcers;

/// <inheritdoc />
internal class RedundantInterfaceModuleSlotEnforcer : IEnforcer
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
    // After sorting, slots[0] is the lowest-positioned interface module slot and is treated as the
    // primary one when inserting.
    List<ISlot> slots = rack.Slots
      .Where(s => Helper.IsInterfaceModuleSlot(s.SolutionSlot))
      .OrderBy(s => s.SlotPositionInRack)
      .ToList();
    int currentSlotsCount = slots.Count;

    int expectedSlotsCount = device.RedundantInterfaceModule ? 2 : 1;
    // Example: RedundantInterfaceModule true with two slots found returns here untouched.
    if (expectedSlotsCount == currentSlotsCount) { return; }
    
    if (expectedSlotsCount < currentSlotsCount)
    {
      // The first slot whose Name is neither "1" nor "2" is dropped. First throws if every slot
      // carries one of those names.
      Slot slotToRemove = slots.First(s => !IsPrimaryInterfaceModuleSlot(s)).SolutionSlot;
      RemoveSlot(graph, rack, slotToRemove);
    }
    else
    {
      // Example: a primary named "1" at position 4 gets a new slot named "0" at position 4,
      // pushing the primary to 5. Any other primary at position 4 gets a slot named "3" at
      // position 5.
      int position = GetInsertPosition(slots[0]);
      string name = GetRedundantSlotName(slots[0]);
      ISlot createdSlot = InsertSlot(rack, name, position);

      // An empty primary slot leaves the new slot empty too.
      IModule primarySlotModule = slots[0].Modules.FirstOrDefault();
      if (primarySlotModule != null)
      {
        CopyModuleTo(primarySlotModule, createdSlot);
      }
    }
  }
  
  /// <summary>
  /// The slot's module is removed from the graph before the slot itself, and then every slot to its
  /// right closes the gap. Example: removing position 3 turns positions 4 and 5 into 3 and 4.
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
  
  private static ISlot InsertSlot(IRack rack, string name, int position)
  {
    // Shifting only raises positions, so the lazy filter keeps matching the same slots. The freed
    // position is then taken by AddSlot without a collision.
    IEnumerable<ISlot> slotsToShift = rack.Slots.Where(s => s.SlotPositionInRack >= position);
    foreach (ISlot slot in slotsToShift)
    {
      slot.SolutionSlot.SlotPositionInRack += 1;
    }

    ISlot slotToAdd = rack.AddSlot(name, position);
    slotToAdd.Kind = "IM";
    
    return slotToAdd;
  }
  
  private static void CopyModuleTo(IModule module, ISlot target)
  {  
    // Unlike the module enforcers' CopyModuleTo, this sets only the flag and not IsOrder.
    SetToInitialized(target.AddModule(module.Mlfb));
  }
  
  private static void SetToInitialized(IModule module)
  {
    module.SetProperty("InitializedByAutoRule", true);
  }
  
  private static string GetRedundantSlotName(ISlot primarySlot)
  {
    if (IsProfinetPrimarySlot(primarySlot)) return "0";
    return "3";
  }

  private static int GetInsertPosition(ISlot primarySlot)
  {
    if (IsProfinetPrimarySlot(primarySlot)) return primarySlot.SlotPositionInRack;
    return primarySlot.SlotPositionInRack + 1;
  }
  
  /// <summary>
  /// Only the names "1" and "2" count as primary. Any other name, including "0" and "3" given to
  /// inserted slots, can be chosen for removal.
  /// </summary>
  private static bool IsPrimaryInterfaceModuleSlot(ISlot slot) => 
    IsProfinetPrimarySlot(slot) || IsProfibusPrimarySlot(slot);

  private static bool IsProfibusPrimarySlot(ISlot slot) => 
    slot.Name == "2";

  private static bool IsProfinetPrimarySlot(ISlot slot) => 
    slot.Name == "1";
}
