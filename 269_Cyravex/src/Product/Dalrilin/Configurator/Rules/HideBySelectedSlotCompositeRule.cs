/*
 * Once a slot is selected, hides non-free articles whose slots have composite slots already
 * occupied by other selected accessories. Example: an article fits slot A, A's composites include
 * B, and a selected accessory sits in B, which is not the selected slot; the article is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideBySelectedSlotCompositeRule : Rule<IProductData>
    {
        private bool AccessoryWithCompositeSlots(AvailableArticleFact article, SelectedSlotFact selectedSlot,
            IEnumerable<SelectedAccessoryFact> selectedAccessories)
        {
            var compositeSlotsOfNewAccessory = Data.GetAccessorySlots(article.Mlfb)
                .SelectMany(s => Data.GetCompositeSlots(s));

            var selectedAccessorySlots = selectedAccessories.Select(saf => saf.Slot)
                .Where(s => s != null && s != selectedSlot.Name);

            return compositeSlotsOfNewAccessory.Intersect(selectedAccessorySlots).Any();
        }

        private void CreateFact(HideArticleFact hide, AvailableArticleFact article, SelectedSlotFact selectedSlot,
            IEnumerable<SelectedAccessoryFact> selectedAccessories)
        {
            hide.Mlfb = article.Mlfb;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<SelectedSlotFact>()
                .AndForAll<SelectedAccessoryFact>()
                .Where((article, selectedSlot, selectedAccessories) => !Data.IsFreeAccessory(article.Mlfb))
                .Where(AccessoryWithCompositeSlots)
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }
    }
}
