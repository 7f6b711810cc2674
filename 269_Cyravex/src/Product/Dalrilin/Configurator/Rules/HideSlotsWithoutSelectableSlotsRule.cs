using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

namespace Cyravex.Product.Dalrilin.Configurator.Rules;

/// <summary>
///     This rule checks if slots are dependent by other hidden slots.
///     If there is no possibility to select article for any type of these dependent slots, hide them all.
/// </summary>
internal class HideSlotsWithoutSelectableSlotsRule : Rule<IProductData>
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
    /// Same check as the slot rule without special cases or composite handling.
    /// </summary>
    private bool ShouldNotBeVisible(AvailableSlotFact slot,
        SelectedAccessoryGroupFact selectedAccessoryGroup,
        IEnumerable<AvailableArticleFact> availableArticles,
        IEnumerable<HideArticleFact> hideArticles,
        IEnumerable<SelectedAccessoryFact> selectedAccessories)
    {
        var availableAccessories = availableArticles.Select(f => f.Mlfb);
        var hiddenAccessories = hideArticles.Select(f => f.Mlfb);
        var selectableAccessories = availableAccessories.Except(hiddenAccessories);

        // Distinct and OrderBy do not change membership; the hash set decides only containment.
        var accessoriesSlots = selectableAccessories
            .SelectMany(a => Data.GetAccessorySlots(a))
            .Distinct()
            .OrderBy(x => x)
            .ToHashSet();
        // Null slots are not filtered here; they land in the set but never equal a slot name being
        // checked.
        var filledSlots = selectedAccessories
            .Select(sa => sa.Slot)
            .ToList()!;

        // if dependent slot has another free slot in accessories we should show this slot anyway
        accessoriesSlots.ExceptWith(Data.GetDependentSlots(slot.Name));

        // free is one of our indicators for showing slot, also filled slot is indicator for showing
        accessoriesSlots.UnionWith(filledSlots);

        // A slot that is filled or reachable through a non-dependent selectable accessory stays
        // visible.
        return !accessoriesSlots.Contains(slot.Name);
    }
}
