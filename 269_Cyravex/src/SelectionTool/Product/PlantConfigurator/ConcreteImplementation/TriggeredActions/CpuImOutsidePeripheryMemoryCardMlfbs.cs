/*
 * Walks the outside IMs in list order and fills each one's periphery memory card option with the
 * memory cards found among that IM's accessories. The option is shown only when such cards exist.
 * IMs that have no value or are hidden are skipped, so their memory card option keeps its previous
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImOutsidePeripheryMemoryCardMlfbs : TriggeredAction
{
    public CpuImOutsidePeripheryMemoryCardMlfbs(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "EqualOutsideIms";
            yield return "OutsideIms";
            yield return "ImMlfb";
            yield return "PeripheryOutside";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var outsideImsList = StructureHelper.GetOutsideImsList(model);

        foreach (var imElement in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, outsideImsList))
        {
            var imOption = StructureHelper.GetImMlfbOption(model, imElement);

            // Without a selected, visible IM article there are no accessories to look up.
            if (!imOption.HasValue || !imOption.Visible)
            {
                continue;
            }

            // Materialized so that the Any check and the setter use one list.
            var imMemoryCards = ServiceWrapper.GetAvailableAccessories(imOption.Value).Where(IsMemoryCard).ToList();
            var hasImMemoryCards = imMemoryCards.Any();
            var peripheryMemoryCardEditor = StructureHelper.GetPeripheryMemoryCardMlfbOption(model, imElement);
            // When there are no cards, the option is only hidden; its values are left as they
            // were.
            peripheryMemoryCardEditor.Visible = hasImMemoryCards;

            if (hasImMemoryCards)
            {
                SetAvailableValuesAndSelectValue(peripheryMemoryCardEditor, imMemoryCards);
            }
        }
    }

    private bool IsMemoryCard(string mlfb)
    {
        return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "MemoryCard");
    }
}
