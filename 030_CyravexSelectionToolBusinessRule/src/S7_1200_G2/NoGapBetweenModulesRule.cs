/*
 * Warns about gaps between modules in an S7_1200_G2 rack and can close them. OnDeviceSelected
 * hands detection to the ET200_SP NoGapBetweenModulesHelper and adds one violation per result,
 * carrying that result's slot. Correct takes that slot back from the violation and resolves the
 * global solution graph. It then replugs the module from the slot's successor into an empty slot
 * at or before it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public class NoGapBetweenModulesRule : BaseDeviceRuleS71200G2, IRuleConstraintViolationCorrection
{
    public NoGapBetweenModulesRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var noGapBetweenModulesHelper = new ET200_SP.Helper.NoGapBetweenModulesHelper();

        var noGapBetweenModulesResults =
            noGapBetweenModulesHelper.GetNoGapBetweenModulesConstraintResults(deviceGraph, device);

        foreach (var result in noGapBetweenModulesResults)
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { result.Slot }
            });
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }

    public bool Correct(RuleConstraintViolation violation)
    {
        // Each malformed violation fails loudly: a null violation, a first involved object that is
        // not a Slot, or a slot whose source is not a Rack.
        if (violation is null) throw new Exception("violation is null");

        var slot = violation.InvolvedObjects.First() as Slot;
        if (slot is null) throw new Exception("object in the violation is not from the type of slot.");

        var graph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var rack = slot.Source as Rack;

        if (rack is null) throw new Exception("The rack is null.");

        var startSlotPosition = slot.SlotPositionInRack;

        // Candidates are empty slots at or before the reported slot, excluding position 0. For
        // example, a reported slot 4 with positions 2 and 4 empty gives [2, 4].
        var emptySlots = graph.GetSlots(rack).Where(slo => slo.SlotPositionInRack <= startSlotPosition
                                                           && graph.GetModule(slo) is null
                                                           && slo.SlotPositionInRack != 0
        ).OrderBy(slo => slo.SlotPositionInRack).ToList();

        var slotTemp = slot.GetSuccessorSlot(graph);
        // Nothing is replugged when there is no successor slot or no empty candidate, yet Correct
        // still returns true.
        if (slotTemp is not null && emptySlots.Count > 0)
        {
            var toReplugModule = graph.GetModule(slotTemp);
            // Prefers the lowest empty position strictly before the reported slot; otherwise the
            // only remaining candidate is the reported slot itself.
            var pluggingSlot = emptySlots.FirstOrDefault(slt => slt.SlotPositionInRack < startSlotPosition) ??
                               emptySlots.First();

            pluggingSlot.RePlug(toReplugModule, graph);
        }

        return true;
    }
}
