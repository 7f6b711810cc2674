/*
 * Fills the control memory card option according to the selected control device type. Without a
 * device type, the list is emptied and the method returns early. For "S7_1500", the cards come
 * from the accessories of the selected CPU article, minus KinPlus cards. Any other type uses the
 * "MemoryCard" group members for that type. "S7_1200" makes the card optional by setting Nullable
 * and using the try-select variant, while every other type requires a card.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImMemoryCardMlfbs : TriggeredAction
{
    public CpuImMemoryCardMlfbs(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Cpu";
            yield return "Control";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var cpuImMemoryCardEditor = StructureHelper.GetControlMemoryCardMlfbOption(model);
        var hasControlDeviceType = StructureHelper.HasControlDeviceType(model);
        if (!hasControlDeviceType)
        {
            SetAvailableValuesAndSelectValue(cpuImMemoryCardEditor, ConstantLists.Empty);
            return;
        }

        var deviceType = StructureHelper.GetSelectedControlDeviceType(model);
        var memoryCards = MemoryCardMlfbs(model, deviceType);
        // Only S7_1200 allows no card, so its option is nullable and a value is only tried, not
        // forced.
        if (deviceType == "S7_1200")
        {
            cpuImMemoryCardEditor.Nullable = true;
            SetAvailableValuesAndTrySelectValue(cpuImMemoryCardEditor, memoryCards);
        }
        else
        {
            cpuImMemoryCardEditor.Nullable = false;
            SetAvailableValuesAndSelectValue(cpuImMemoryCardEditor, memoryCards);
        }
    }

    /// <summary>
    /// S7_1500 cards depend on the current CPU article, which is read from the CPU option at call
    /// time. Every other type uses a fixed group lookup.
    /// </summary>
    private IEnumerable<string> MemoryCardMlfbs(IGraph model, string deviceType)
    {
        return deviceType == "S7_1500"
            ? S71500MemoryCards(StructureHelper.GetCpuMlfbOption(model).Value)
            : ServiceWrapper.GetArticleGroupMembers(deviceType, "MemoryCard");
    }

    /// <summary>
    /// Keeps the CPU's accessories that are memory cards, then removes those in the
    /// "KinPlusMemoryCard" group.
    /// </summary>
    private IEnumerable<string> S71500MemoryCards(string forMlfb)
    {
        var onlyMemoryCards = ServiceWrapper.GetAvailableAccessories(forMlfb).Where(m => ServiceWrapper.IsMemberOfArticleGroup(m, "MemoryCard"));
        return MemoryCardWithoutKinPlusMemoryCards(onlyMemoryCards);
    }


    private IEnumerable<string> MemoryCardWithoutKinPlusMemoryCards(IEnumerable<string> memoryCards)
    {
        return memoryCards.Where(mlfb => !ServiceWrapper.IsMemberOfArticleGroup(mlfb, "KinPlusMemoryCard"));
    }
}
