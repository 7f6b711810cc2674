/*
 * For each selected main module, asks the product data for that module's accessories and asserts
 * one AvailableArticleFact per accessory, carrying only its Mlfb.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class AvailableAccessoryForMainModuleRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            return For<SelectedMainModuleFact>()
                .SelectMany(fact => Data.GetAccessories(fact.Mlfb))
                .Assert<AvailableArticleFact>(CreateFact);
        }

        private void CreateFact(AvailableArticleFact fact, string mlfb, int sorting)
        {
            fact.Mlfb = mlfb;
        }
    }
}
