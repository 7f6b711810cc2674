/*
 * Adjusts cover placement for ET200_SP_HA devices by supplying the device-specific
 * CorrectCoverModules step to the inherited rule. For an empty insert slot, it checks whether the
 * slot lies inside the span of the last carrier module found at or before that slot in the
 * device's first rack. Inside that span, a cover module carrying a terminal block accessory is
 * created; otherwise the inherited AddCoverModule is used. For an occupied slot, the successor
 * slot is moved and the cover goes there.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class EmptyBaseUnitBeforeMotorstarterLoadGroupRule : BaseEmptyBaseUnitBeforeMotorstarterLoadGroupRule
{
    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
    }

    /// <summary>
    /// First() throws when the device has no rack, and the result is true when no carrier module is
    /// found. Example: a carrier module at position 3 with a maximum of 4 modules covers 3 to 6, so
    /// slot 6 gives 3 + 4 = 7 &gt; 6, true, while slot 7 gives false.
    /// </summary>
    private bool IsCorrectionSlotInsideOfCarrierModule(ISolutionGraph solutionGraph, Device device, Slot slot)
    {
        var firstRack = device.GetArticlesUnplugged<Rack>(solutionGraph).First();
        var lastCarrierModuleInRack = GetCarrierModulesInRack(solutionGraph, slot, firstRack).LastOrDefault();

        if (lastCarrierModuleInRack is null)
        {
            return true;
        }

        var lastCarrierModuleMaxModuleCount = Et200SpHaHelper.GetCarrierModuleMaxModuleCount(lastCarrierModuleInRack.Mlfb, ProductService);

        return solutionGraph.GetSlot(lastCarrierModuleInRack).SlotPositionInRack + lastCarrierModuleMaxModuleCount > slot.SlotPositionInRack;
    }

    /// <summary>
    /// Interface modules, dummy modules and modules right of the slot are skipped; each remaining
    /// module is mapped to its carrier module, and modules without one are dropped.
    /// </summary>
    private IEnumerable<Accessory> GetCarrierModulesInRack(ISolutionGraph solutionGraph, Slot slot, Rack rack)
    {
        return rack.GetPluggedModules(solutionGraph)
                   .Where(m => !Et200SpHaHelper.IsInterfaceModule(ProductService, m?.Mlfb) && !Et200SpHaHelper.IsDummyModule(ProductService, m))
                   .Where(m => solutionGraph.GetSlot(m).SlotPositionInRack <= slot.SlotPositionInRack)
                   .Select(m => Et200SpHaHelper.GetPeripheryCarrierModule(m, solutionGraph, ProductService))
                   .Where(a => a != null);
    }

    private void PlugTerminalBlockCover(ISolutionGraph solutionGraph, Slot slot)
    {
        var coverModule = GetCoverModuleMlfb();
        var terminalBlockCover = GetTerminalBlockMlfb();
        var module = solutionGraph.CreateModule(slot, coverModule);
        solutionGraph.CreateAccessory(module, terminalBlockCover);
    }

    /// <summary>
    /// Takes the first terminal block that is both without infeed and not redundant; null when none
    /// matches.
    /// </summary>
    private string GetTerminalBlockMlfb()
    {
        var terminalBlockMlfbWithoutInfeed = ProductService.GetArticleGroupMembers("ET200_SP_HA", EditionsFilterMode.Use, ["Terminalblock"])
                                                           .Where(tm => Et200SpHaHelper.IsWithoutInfeed(ProductService, tm))
                                                           .FirstOrDefault(tm => !Et200SpHaHelper.IsRedundant(ProductService, tm));
        return terminalBlockMlfbWithoutInfeed;
    }

    private string GetCoverModuleMlfb()
    {
        return ProductService.GetArticlesForDeviceType("ET200_SP_HA", false, EditionsFilterMode.Use, false)
                             .FirstOrDefault(a => Et200SpHaHelper.IsTerminalModuleCover(ProductService, a));
    }

    /// <summary>
    /// Returns true in every branch.
    /// </summary>
    protected override bool CorrectCoverModules(ISolutionGraph graph, Rack rack, int coverInsertSlotPosition, Device device, Slot coverInsertSlot)
    {
        if (graph.GetModule(coverInsertSlot) is null)
        {
            if (IsCorrectionSlotInsideOfCarrierModule(graph, device, coverInsertSlot))
            {
                PlugTerminalBlockCover(graph, coverInsertSlot);
            }
            else
            {
                AddCoverModule(graph, device, coverInsertSlot);
            }
        }
        else
        {
            MoveModules(graph, [coverInsertSlot.GetSuccessorSlot(graph)]);
            AddCoverModule(graph, device, coverInsertSlot.GetSuccessorSlot(graph));
        }

        return true;
    }
}
