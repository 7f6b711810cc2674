/*
 * Auto rule for S7_1200_G2 devices that sets how many rack slots stay visible, based on the CPU
 * plugged in the rack, and falls back to six when there is none. It overrides the slot-count,
 * trigger and visibility hooks of its base class. Then runs the base step and inserts the pass
 * fact that AllAutoRulesCompletedRule requires. When also requires that
 * ModulesInSlotsNotSupportedByCpu1212Rule has passed.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

///<summary>
/// Rule that checks how many slots the cpu supports, and hides / unhides slots appropriately
///</summary>
public sealed class ChangeSlotsByCpuAutoRule : BaseChangeSlotsAutoRule
{
    private const int DefaultSlotCount = 6;

    protected override sealed void MarkRuleAsDone()
    {
        FactLocator.Insert(new RulePassedFact<ChangeSlotsByCpuAutoRule>(), this);
    }

    protected override int AllowedSlotCount(Device device, Rack rack)
    {
        // Takes the first module in the Cpu group; that module's MaxModuleCount property sets the
        // slot count.
        var cpuInCurrentRackLayout =
            rack
                .GetPluggedModules(SolutionGraph)
                .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

        return cpuInCurrentRackLayout is not null
            ? ProductService.GetArticlePropertyValue(cpuInCurrentRackLayout.Mlfb, "MaxModuleCount").AsInt()
            : DefaultSlotCount;
    }

    protected override bool ConditionForRuleToTrigger(Device device)
    {
        // Every device qualifies, so the device-type filter in When is the only restriction.
        return true;
    }

    protected override bool ShouldSlotBeVisible(Slot slot, int allowedSlotCount)
    {
        // For example, an allowed count of 8 gives a last position of 9, so slots up to position 9
        // stay visible and higher ones are hidden.
        var lastAllowedSlotPosition = allowedSlotCount + 1; //Since slots are numbered from zero
        return slot.SlotPositionInRack <= lastAllowedSlotPosition;
    }

    public override void Then()
    {
        base.Then();
        MarkRuleAsDone();
    }

    public override bool When()
    {
        var modulesInSlotsNotSupportedByCpu1212Rule =
            FactLocator.Resolve<IRulePassedFact<ModulesInSlotsNotSupportedByCpu1212Rule>>(this);

        return base.When() && modulesInSlotsNotSupportedByCpu1212Rule.Any() &&
               IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
