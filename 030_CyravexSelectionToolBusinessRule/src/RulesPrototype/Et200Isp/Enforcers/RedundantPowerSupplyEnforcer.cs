/*
 * Aligns the modules in each ET 200iSP rack's two power supply slots in the same way as the
 * interface module enforcer, but with a narrower trigger. Differing modules are reconciled only
 * when one slot is empty or at least one module carries the InitializedByAutoRule flag. Two
 * different unflagged modules are left as they are and stay unflagged. Equal modules, or two empty
 * slots, are only flagged.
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
internal class RedundantPowerSupplyEnforcer : IEnforcer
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
      // Sorting by position fixes which slot is left and which is right for AdjustModules.
      List<ISlot> slots = result.Rack.Slots
        .Where(s => Helper.IsPowerSupplySlot(s.SolutionSlot))
        .OrderBy(s => s.SlotPositionInRack)
        .ToList();

      // Racks with any other number of power supply slots are skipped.
      if (slots.Count == 2)
      {
        AdjustModules(slots[0], slots[1]);
      }
    }
  }

  private static void AdjustModules(ISlot leftSlot, ISlot rightSlot)
  {
    IModule leftPowerSupply = leftSlot.Modules.FirstOrDefault();
    IModule rightPowerSupply = rightSlot.Modules.FirstOrDefault();

    // ExecuteEnforcer has already required differing Mlfb values plus an empty slot or a flag, so
    // the branches below always edit something.
    if (ExecuteEnforcer(leftPowerSupply, rightPowerSupply))
    {
      if (leftPowerSupply == null)
      {
        RemoveOrCopy(rightPowerSupply, rightSlot, leftSlot);
      }
      else if (rightPowerSupply == null)
      {
        RemoveOrCopy(leftPowerSupply, leftSlot, rightSlot);
      }
      else
      {
        // Both slots are filled. A flagged left module yields to the right one; otherwise the
        // flagged right module yields to the left.
        if (IsInitialized(leftPowerSupply))
        {
          ReplaceWith(rightPowerSupply, leftSlot);
        }
        else
        {
          ReplaceWith(leftPowerSupply, rightSlot);
        }
      }
  
      // The originally read modules are flagged, including a removed one; a null is skipped.
      SetToInitialized(leftPowerSupply);
      SetToInitialized(rightPowerSupply);
    }
    else if (leftPowerSupply?.Mlfb == rightPowerSupply?.Mlfb)
    {
      SetToInitialized(leftPowerSupply);
      SetToInitialized(rightPowerSupply);
    }
  }

  /// <summary>
  /// module1 is in slot1 and slot2 is empty. A flagged module is removed, while an unflagged one is
  /// copied across.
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

  private static void CopyModuleTo(IModule module, ISlot target)
  {
    IModule createdModule = target.AddModule(module.Mlfb);
    // The copy carries only the source's Mlfb, marked with IsOrder and then flagged.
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

  private static bool IsInitialized(IModule module) => module.IsPropertyTrue("InitializedByAutoRule");

  /// <summary>
  /// Examples: left null and right X gives true. Left A and right B, both unflagged, gives false.
  /// Left A flagged and right B gives true. Equal Mlfb values always give false.
  /// </summary>
  private static bool ExecuteEnforcer(IModule leftPowerSupply, IModule rightPowerSupply)
  {
    return leftPowerSupply?.Mlfb != rightPowerSupply?.Mlfb &&
      (leftPowerSupply == null || rightPowerSupply == null || IsInitialized(leftPowerSupply) || IsInitialized(rightPowerSupply));
  }
}
