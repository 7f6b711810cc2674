/*
 * For each selected main module, turns the slot names that the product data lists for the module
 * into AvailableSlotFact entries, one per name.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Slot;

namespace Cyravex.Product.Dalrilin.Configurator.Rules
{
    internal class AvailableSlotsRule : Rule<IProductData>
    {
        protected override Evaluator GetEval()
        {
            return For<SelectedMainModuleFact>()
                .SelectMany(fact => Data.GetMainModuleSlots(fact.Mlfb))
                .Assert<AvailableSlotFact>(CreateFact);
        }

        private void CreateFact(AvailableSlotFact fact, string name, int sorting)
        {
            fact.Name = name;
        }
    }
}
