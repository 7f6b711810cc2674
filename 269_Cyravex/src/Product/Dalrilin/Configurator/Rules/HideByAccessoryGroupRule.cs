/*
 * Pairs every available article with every selected accessory group and asserts a HideArticleFact
 * wherever the product data says the article is not in that group. With two groups selected, an
 * article missing from either group is hidden.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class HideByAccessoryGroupRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            return For<AvailableArticleFact>()
                .AndFor<SelectedAccessoryGroupFact>()
                .Where(IsNotInGroup)
                .Assert<HideArticleFact>(CreateFact);
        }

        private static void CreateFact(HideArticleFact fact, AvailableArticleFact accessory, SelectedAccessoryGroupFact accessoryGroup)
        {
            fact.Mlfb = accessory.Mlfb;
        }

        private bool IsNotInGroup(AvailableArticleFact accessory, SelectedAccessoryGroupFact accessoryGroup)
        {
            return !Data.IsAccessoryInGroup(accessory.Mlfb, accessoryGroup.GroupId);
        }
    }
}
