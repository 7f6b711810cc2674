/*
 * When a slot is selected, hides each non-free available article that cannot go there, meaning
 * none of its slots is the selected slot or one of that slot's composite slots. An article with no
 * slots at all is also hidden, because All is true on an empty sequence.
 */
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideBySelectedSlotRule : Rule<IProductData>
    {
        private void CreateFact(HideArticleFact hide, AvailableArticleFact article, SelectedSlotFact selectedSlot)
        {
            hide.Mlfb = article.Mlfb;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<SelectedSlotFact>()
                .Where((article, selectedSlot) => !Data.IsFreeAccessory(article.Mlfb))
                .Where(HasNoSlot)
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }

        private bool HasNoSlot(AvailableArticleFact article, SelectedSlotFact selectedSlot)
        {
            var selectedSlotComposites = Data.GetCompositeSlots(selectedSlot.Name);

            return Data.GetAccessorySlots(article.Mlfb)
                .All(s => s != selectedSlot.Name &&
                          !selectedSlotComposites.Contains(s));
        }
    }
}
