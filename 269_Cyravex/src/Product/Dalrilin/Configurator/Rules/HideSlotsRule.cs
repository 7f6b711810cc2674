using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;

namespace Cyravex.Product.Dalrilin.Configurator.Rules;

/// <summary>
///     This rule checks if slots are filled or slots are dependent by other hidden slots.
/// </summary>
internal class HideSlotsRule : Rule<IProductData>
{
    private static void CreateFact(HideSlotFact hide,
        AvailableSlotFact slot,
        SelectedAccessoryGroupFact selectedAccessoryGroup,
        IEnumerable<AvailableArticleFact> availableArticles,
        IEnumerable<HideArticleFact> hideArticles,
        IEnumerable<SelectedAccessoryFact> selectedAccessories)
    {
        hide.Name = slot.Name;
    }

    protected override Evaluator GetEval()
    {
        return For<AvailableSlotFact>()
            .AndFor<SelectedAccessoryGroupFact>()
            .AndForAll<AvailableArticleFact>() // hiding all results in all hides for an available slot
            .AndForAll<HideArticleFact>()
            .AndForAll<SelectedAccessoryFact>()
            .Where(ShouldNotBeVisible)
            .Assert<HideSlotFact>(CreateFact);
    }

    /// <summary>
    /// A slot stays visible when some selectable accessory can go into it or an accessory already
    /// fills it.
    /// </summary>
    private bool ShouldNotBeVisible(AvailableSlotFact slot,
        SelectedAccessoryGroupFact selectedAccessoryGroup,
        IEnumerable<AvailableArticleFact> availableArticles,
        IEnumerable<HideArticleFact> hideArticles,
        IEnumerable<SelectedAccessoryFact> selectedAccessories)
    {
        var availableAccessories = availableArticles.Select(f => f.Mlfb);
        var hiddenAccessories = hideArticles.Select(f => f.Mlfb);
        // Selectable means available and not hidden; an empty result leaves only filled slots to
        // keep slots visible.
        var selectableAccessories = availableAccessories.Except(hiddenAccessories);

        var accessoriesSlots = selectableAccessories.SelectMany(a => Data.GetAccessorySlots(a)).ToHashSet();
        var selectedAccessoryList = selectedAccessories.ToList();
        // Selected accessories without a slot are dropped so nulls never enter the slot set.
        var filledSlots = selectedAccessoryList.Select(sa => sa.Slot).Where(s => s != null).ToList()!;

        // Special cases are checked before the set is trimmed, so a true result here overrides
        // filled slots too.
        if (SpecialCases.ShouldBeHidden(slot, selectedAccessoryList))
        {
            return true;
        }

        // if dependent slot has another free slot in accessories we should show this slot anyway
        accessoriesSlots.ExceptWith(Data.GetDependentSlots(slot.Name));

        // but if slot is parent of composite we should hide it ANYWAY
        if (Data.IsCompositeParentSlot(slot.Name))
        {
            // Filled slots are merged afterwards, so this parent slot still shows if it is filled
            // itself.
            accessoriesSlots.Remove(slot.Name);
        }

        // When no composite parent exists this is null; the null-free filled list then never
        // contains it.
        var slotForComposite = Data.GetCompositeSlots(slot.Name).FirstOrDefault(s => Data.IsCompositeParentSlot(s));
        if (filledSlots.Contains(slotForComposite))
        {
            accessoriesSlots.Remove(slot.Name);
        }

        // free is one of our indicators for showing slot, also filled slot is indicator for showing
        accessoriesSlots.UnionWith(filledSlots);

        // Filled slots were merged into the set, so a filled slot is never hidden by this step.
        return !accessoriesSlots.Contains(slot.Name);
    }
}
