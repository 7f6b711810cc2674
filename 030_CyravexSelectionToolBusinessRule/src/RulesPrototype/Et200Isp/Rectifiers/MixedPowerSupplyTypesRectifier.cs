/*
 * Repairs a rack reported by MixedPowerSupplyTypesInvestigator by giving both power supply slots
 * the module type of the left slot. Correct stores the graph in a field and reads the message's
 * two slots. AdjustModules marks both modules "InitializedByAutoRule". ReplaceWith then removes
 * the right module and creates a new one in the right slot with the left module's Mlfb. The flag
 * on the left module is what makes MixedPowerSupplyTypesRule skip this pair on later runs.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Investigators;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.RulePrototype;
using Model = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rectifiers;

internal class MixedPowerSupplyTypesRectifier : IRectifier
{
    /// <summary>
    /// Set at the start of every Correct call, so the private helpers work on the graph passed in
    /// that call.
    /// </summary>
    private ISolutionGraph? _solutionGraph;

    public string MessageId => MixedPowerSupplyTypesInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        var slots = message.InvolvedObjects.OfType<Model.Slot>().ToList();
        _solutionGraph = graph;

        // Only messages with exactly two involved objects are handled; any other count returns
        // false and leaves the graph unchanged.
        if (message.InvolvedObjects.Count() != 2)
        {
            return false;
        }

        AdjustModules(slots[0], slots[1]);

        return true;
    }

    private void AdjustModules(Model.Slot leftSlot, Model.Slot rightSlot)
    {
        var leftPowerSupply = leftSlot.PluggedModule(_solutionGraph!);
        var rightPowerSupply = rightSlot.PluggedModule(_solutionGraph!);

        // An empty slot ends the repair, but Correct still returns true.
        if (leftPowerSupply is null || rightPowerSupply is null)
        {
            return;
        }

        SetToInitialized(leftPowerSupply);
        SetToInitialized(rightPowerSupply);

        // The left module's type wins. For example, with A on the left and B on the right, the
        // right slot ends up with a new A.
        ReplaceWith(leftPowerSupply, rightSlot);
    }

    private void ReplaceWith(Model.Module module, Model.Slot target)
    {
        if (_solutionGraph == null)
        {
            return;
        }

        var otherModule = target.PluggedModule(_solutionGraph);
        _solutionGraph.Remove(otherModule);

        // The new module also gets the left module's redundancy property value, so it matches the
        // module it copies.
        _solutionGraph.CreateModule(target, module.Mlfb)
            .SetProperty(AccessoryType, module.GetProperty(AccessoryType), true);
    }

    private static void SetToInitialized(Model.Module module)
    {
        module.SetProperty("InitializedByAutoRule", true, true);
    }

    private const string AccessoryType = "ET200SP_InterfaceModule_Redundancy";
}
