/*
 * Fills the periphery memory-card choice of each interface module. It walks the IM list in its
 * defined order. For every IM with a visible, chosen article number, it asks for that article's
 * accessories and keeps the memory cards. It then shows the memory-card option only when at least
 * one card fits.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using System.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImPeripheryMemoryCardMlfbs : TriggeredAction {
    public CpuImPeripheryMemoryCardMlfbs(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

    public override IEnumerable<string> Triggers {
        get {
            yield return "EqualIms";
            yield return "Ims";
            yield return "ImMlfb";
            yield return "Periphery";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
        var imsList = StructureHelper.GetImsList(model);
        var ims = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, imsList);
        foreach (var im in ims) {
            var imMlfbOption = StructureHelper.GetImMlfbOption(model, im);
            // An IM with no article or with a hidden article option is skipped entirely, so its
            // memory-card option keeps its earlier visibility and values.
            if (!imMlfbOption.HasValue || !imMlfbOption.Visible) {
                continue;
            }

            var memoryCardMlfbs = ServiceWrapper.GetAvailableAccessories(imMlfbOption.Value).Where(IsMemoryCard).ToList();
            var enableMemoryCardSelection = memoryCardMlfbs.Any();

            var memoryCardOption = StructureHelper.GetPeripheryMemoryCardMlfbOption(model, im);
            // When no card fits, the option is only hidden. Its available values are not reset.
            memoryCardOption.Visible = enableMemoryCardSelection;
            if (enableMemoryCardSelection) {
                SetAvailableValuesAndSelectValue(memoryCardOption, memoryCardMlfbs);
            }
        }
    }

    /// <summary>
    /// An article counts only if it is in the MemoryCard group and not in the KinPlusMemoryCard
    /// group. An article in both groups is excluded.
    /// </summary>
    private bool IsMemoryCard(string mlfb) {
        return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "MemoryCard") && !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "KinPlusMemoryCard");
    }

}
