/*
 * Hides a non-free article when, after every selected non-free accessory has been placed, the
 * selected main module has no free slot left for it. HasNoSlot trims all slot lists to the
 * module's slots. IsPossible then searches placements by backtracking, marking each chosen slot
 * and its composite slots as used.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideBySlotRule : Rule<IProductData>
    {
        private static void CreateFact(HideWithoutAccessoryGroupFact fact, AvailableArticleFact accessory, SelectedMainModuleFact module,
            IEnumerable<SelectedAccessoryFact> selectedAccessories)
        {
            fact.Mlfb = accessory.Mlfb;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<SelectedMainModuleFact>()
                .AndForAll<SelectedAccessoryFact>()
                .Where(HasNoSlot)
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }

        private bool HasNoSlot(AvailableArticleFact accessory, SelectedMainModuleFact module,
            IEnumerable<SelectedAccessoryFact> selectedAccessories)
        {
            if (Data.IsFreeAccessory(accessory.Mlfb))
            {
                return false;
            }

            var allSlots = Data.GetMainModuleSlots(module.Mlfb).ToList();
            // Slots outside the module are dropped for the new article and for each selected
            // accessory, so the usedSlots lookups in IsPossible find every one of these names.
            var mlfbSlots = Data.GetAccessorySlots(accessory.Mlfb).Intersect((IEnumerable<string>)allSlots).ToList();
            var selectedAccessorySlots = selectedAccessories.Where(a => !Data.IsFreeAccessory(a.Mlfb))
                .Select(a => Data.GetAccessorySlots(a.Mlfb).Intersect((IReadOnlyList<string>)allSlots).ToList()).ToList();
            // Every module slot starts unused. IsPossible sets and resets these entries as it
            // tries placements.
            var usedSlots = allSlots.ToDictionary(s => s, s => false);

            // Example: the module has slots A and B, one selected accessory fits only A, and the
            // new article fits A or B. A is taken and B stays free, so IsPossible is true and the
            // article stays visible.
            return !IsPossible(usedSlots, mlfbSlots, selectedAccessorySlots, 0);
        }

        private bool IsPossible(Dictionary<string, bool> usedSlots,
            IReadOnlyList<string> slotsOfNewArticle, IReadOnlyList<List<string>> slotsOfExistingArticles,
            int i)
        {
            // Every existing accessory has been placed, so the new article fits if any of its
            // slots is still free. With no selected accessories this is reached at once, and an
            // article with no module slot never fits.
            if (i == slotsOfExistingArticles.Count)
            {
                return slotsOfNewArticle.Any(s => !usedSlots[s]);
            }

            foreach (var existingSlot in slotsOfExistingArticles[i])
            {
                if (!usedSlots[existingSlot])
                {
                    usedSlots[existingSlot] = true;

                    // Composites already marked used are skipped, so the undo below clears only
                    // the entries this step set. A composite outside the module is added as a new
                    // key.
                    var compositeSlots = Data.GetCompositeSlots(existingSlot)
                        .Where(c => !(usedSlots.TryGetValue(c, out var used) && used)).ToList();
                    foreach (var composite in compositeSlots)
                    {
                        usedSlots[composite] = true;
                    }

                    if (IsPossible(usedSlots, slotsOfNewArticle, slotsOfExistingArticles, i + 1))
                    {
                        return true;
                    }

                    // Undo this placement before trying the accessory's next slot. If every slot
                    // fails, false returns to the previous accessory.
                    usedSlots[existingSlot] = false;
                    foreach (var composite in compositeSlots)
                    {
                        usedSlots[composite] = false;
                    }
                }
            }

            // An accessory whose slots are all taken, or that has none in the module, fails this
            // branch.
            return false;
        }
    }
}
