/*
 * Shows the contactor filters that depend on the Standard selection. The control-supply type
 * filter appears once any standard is chosen, and the IEC or UL/CSA voltage filter appears only
 * for its own standard. GetEval makes IsVisible the condition over an available filter and one
 * value-preparation fact. CreateFact copies the filter's id and implementation into the
 * ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilterContactorRule : Rule<IProductData>
    {
        /// <summary>
        /// Both suffixes are computed once at type initialisation and compared with the selected
        /// value's Id.
        /// </summary>
        private static readonly string Iec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
        private static readonly string Ul = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");

        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>()
                .AndFor<FilterValuePreparationFact>()
                .Where(IsVisible)
                .Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact value)
        {
            switch (filter.FilterId)
            {
                case "MainArticleSelection.ControlSupplyVoltageType":
                    {
                        // Any chosen standard is enough here. A Standard fact without a value, or
                        // a fact for another filter, reaches the break and yields false.
                        if (value.FilterId == "MainArticleSelection.Standard")
                            return value.HasValue;
                        break;
                    }
                case "MainArticleSelection.VoltageIEC":
                    {
                        // With the Iec suffix selected, VoltageIEC shows and VoltageULCSA does
                        // not. The reverse holds for Ul.
                        if (value.FilterId == "MainArticleSelection.Standard" && value.HasValue)
                            return value.Value.Id == Iec;
                        break;
                    }
                case "MainArticleSelection.VoltageULCSA":
                    {
                        if (value.FilterId == "MainArticleSelection.Standard" && value.HasValue)
                            return value.Value.Id == Ul;
                        break;
                    }
            }

            return false;
        }
    }
}
