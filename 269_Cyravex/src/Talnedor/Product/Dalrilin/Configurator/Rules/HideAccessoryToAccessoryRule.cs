/*
 * Inference rule that asserts a HideArticleFact, carrying only the article number, for each
 * available non-free accessory whose required-parent pattern matches no selected accessory. Each
 * available article is paired with the whole set of selected accessories, and the two Where
 * filters run in order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Rules
{
    internal class HideAccessoryToAccessoryRule : Rule<IProductData>
    {
        private static void CreateFact(HideArticleFact fact, AvailableArticleFact accessory, IEnumerable<SelectedAccessoryFact> __)
        {
            fact.Mlfb = accessory.Mlfb;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>().Where(IsNotFreeAccessory)
                .AndForAll<SelectedAccessoryFact>()
                .Where(ShouldBeHidden)
                .Assert<HideArticleFact>(CreateFact);
        }

        private bool IsNotFreeAccessory(AvailableArticleFact accessory)
        {
            return !Data.IsFreeAccessory(accessory.Mlfb);
        }

        private bool ShouldBeHidden(AvailableArticleFact accessory, IEnumerable<SelectedAccessoryFact> otherAccessories)
        {
            var requiredParents = Data.GetRequiredParentsRegex(accessory.Mlfb);

            // An empty pattern means there is no parent requirement, so the article stays visible.
            if (string.IsNullOrEmpty(requiredParents.ToString())) return false;

            // With no selected accessories All returns true, so a parent-requiring article is
            // hidden.
            return otherAccessories.All(a => !requiredParents.IsMatch(a.Mlfb));
        }
    }
}
