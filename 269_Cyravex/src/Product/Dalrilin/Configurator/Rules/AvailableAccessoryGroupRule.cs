/*
 * For each selected main module, looks up the module's accessory groups in the product data and
 * asserts one AvailableAccessoryGroupFact per module-group pair, keeping both the group id and the
 * sorting value from the lookup.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class AvailableAccessoryGroupRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            return For<SelectedMainModuleFact>()
                .SelectMany(fact => Data.GetAccessoryGroups(fact.Mlfb))
                .Assert<AvailableAccessoryGroupFact>(CreateFact);
        }

        private void CreateFact(AvailableAccessoryGroupFact fact, string id, int sorting)
        {
            fact.GroupId = id;
            fact.Sorting = sorting;
        }
    }
}
