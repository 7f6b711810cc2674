/*
 * Applies the shared active-backplane-bus slot rule to ET200_MP devices only and marks it done
 * after its Then runs.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class ChangeSlotsByActiveBackplaneBusAutoRule : BaseChangeSlotsByActiveBackplaneBusAutoRule
{
    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();
        MarkAsDone<ChangeSlotsByActiveBackplaneBusAutoRule>();
    }

    protected override bool ShouldSlotBeVisible(Slot slot, int allowedSlotCount)
    {
        if (!base.ShouldSlotBeVisible(slot, allowedSlotCount))
            return false;

        // A slot also stays visible when its predecessor is missing or holds no module.
        var previousModule = slot.GetPredecessorSlot(SolutionGraph)?.PluggedModule(SolutionGraph);
        if (previousModule == null)
            return true;

        // The slot is hidden when the preceding module occupies two or more slots. For example,
        // SlotCount 2 gives false.
        return ProductService.GetArticlePropertyValue(previousModule.Mlfb, "SlotCount").AsInt() < 2;
    }

    protected override bool ShouldDeleteUnpluggedArticle(Article article)
    {
        // Only this one article number is deleted when it ends up unplugged.
        return article.Mlfb == "6ES7590-0CA00-0AA0";
    }
}
