/*
 * For every rack reported by an ExistsRackResult of an IEt200IspDevice that has exactly two
 * interface module slots, makes both slots hold the same Mlfb. AdjustModules compares the first
 * module of each slot and lets the InitializedByAutoRule flag pick the side that gives way: a
 * flagged module is overwritten by the other side's module, or removed if the other slot is empty.
 * RemoveOrCopy, ReplaceWith and CopyModuleTo carry out those edits. Every module read or created
 * is then flagged.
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

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Enforcers;

/// <inheritdoc />
internal class RedundantInterfaceModuleEnforcer : IEnforcer
{
  /// <inheritdoc />
  public string OldRuleId => null;

  /// <inheritdoc />
  public PriorityGroup PriorityGroup => PriorityGroups.Module;

  /// <inheritdoc />
  public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
  {
    IEnumerable<ExistsRackResult<IEt200IspDevice>> cohabitantConfiguredResults =
      results.Of<ExistsRackResult<IEt200IspDevice>>();

    foreach (ExistsRackResult<IEt200IspDevice> result in cohabitantConfiguredResults)
    {
      // Sorting by SlotPositionInRack makes slots[0] the left slot and slots[1] the right one,
      // which AdjustModules relies on.
      List<ISlot> slots = result.Rack.Slots
        .Where(s => Helper.IsInterfaceModuleSlot(s.SolutionSlot))
        .OrderBy(s => s.SlotPositionInRack)
        .ToList();

      // Any other count, including zero, one or three, leaves the rack's modules unchanged.
      if (slots.Count == 2)
      {
        AdjustModules(slots[0], slots[1]);
      }
    }
  }

  private static void AdjustModules(ISlot leftSlot, ISlot rightSlot)
  {
    IModule leftModule = leftSlot.Modules.FirstOrDefault();
    IModule rightModule = rightSlot.Modules.FirstOrDefault();

    // The null-conditional access makes two empty slots compare equal (null == null), so they only
    // reach the flagging below. An empty slot against a filled one counts as a difference.
    if (leftModule?.Mlfb != rightModule?.Mlfb)
    {
      if (leftModule == null)
      {
        RemoveOrCopy(rightModule, rightSlot, leftSlot);
      }
      else if (rightModule == null)
      {
        RemoveOrCopy(leftModule, leftSlot, rightSlot);
      }
      else
      {
        // Both slots are filled with different Mlfb values. A flagged left module is replaced by a
        // copy of the right one; otherwise the left module is copied to the right. So if neither
        // or only the left is unflagged, the left wins, and if both are flagged, the right wins.
        if (IsInitialized(leftModule))
        {
          ReplaceWith(rightModule, leftSlot);
        }
        else
        {
          ReplaceWith(leftModule, rightSlot);
        }
      }
    }

    // These flag the modules read at the start, even one that was just removed. SetToInitialized
    // skips a null.
    SetToInitialized(leftModule);
    SetToInitialized(rightModule);
  }

  /// <summary>
  /// module1 sits in slot1 and slot2 is empty. A flagged module1 is removed, leaving both slots
  /// empty. An unflagged one is copied into slot2.
  /// </summary>
  private static void RemoveOrCopy(IModule module1, ISlot slot1, ISlot slot2)
  {
    if (IsInitialized(module1))
    {
      RemoveModules(slot1);
    }
    else
    {
      CopyModuleTo(module1, slot2);
    }
  }

  private static void ReplaceWith(IModule module, ISlot target)
  {
    foreach (IModule currentModule in target.Modules)
    {
      currentModule.Remove();
    }

    CopyModuleTo(module, target);
  }

  /// <summary>
  /// Only the Mlfb reaches AddModule, so the new module gets IsOrder and the flag but none of the
  /// source module's other properties.
  /// </summary>
  private static void CopyModuleTo(IModule module, ISlot target)
  {
    IModule createdModule = target.AddModule(module.Mlfb);
    createdModule.SetProperty("IsOrder", true);

    SetToInitialized(createdModule);
  }

  private static void RemoveModules(ISlot slot)
  {
    foreach (IModule module in slot.Modules)
    {
      module.Remove();
    }
  }

  private static void SetToInitialized(IModule module)
  {
    module?.SetProperty("InitializedByAutoRule", true);
  }

  /// <summary>
  /// Callers pass only non-null modules here.
  /// </summary>
  private static bool IsInitialized(IModule module) => module.IsPropertyTrue("InitializedByAutoRule");
}
