/*
 * Shows the IEC or UL operating current filter for the soft starter once both a standard and a
 * main voltage are being prepared with values. GetEval asks for two FilterValuePreparationFacts,
 * and IsVisible expects the first to be the Standard fact and the second the MainVoltage fact;
 * combinations in the other order fail the checks. CreateFact copies only the available filter's
 * id and implementation.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Shows the operating current filter depending from the standard and from the supply voltage
    /// </summary>
    internal class ShowFilterSoftStarterWithoutSwitchingTypeCurrentRule : Rule<IProductData>
    {
        private static readonly string StandardIec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
        private static readonly string StandardUl = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");

        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value, FilterValuePreparationFact value2)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<FilterValuePreparationFact>().AndFor<FilterValuePreparationFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact standard, FilterValuePreparationFact voltage)
        {
            if ( standard.FilterId != MainArticleSelectionIds.Standard || !standard.HasValue )
            {
                return false;
            }

            // The voltage only has to be set; its value does not choose between the two current
            // filters.
            if ( voltage.FilterId != MainArticleSelectionIds.MainVoltage || !voltage.HasValue )
            {
                return false;
            }

            switch ( filter.FilterId )
            {
                // With Standard at IEC, only Betriebsstrom_IEC passes; with UL, only
                // Betriebsstrom_UL passes; any other standard value shows neither.
                case "MainArticleSelection.Betriebsstrom_IEC":
                    return standard.Value.Id == StandardIec;

                case "MainArticleSelection.Betriebsstrom_UL":
                    return standard.Value.Id == StandardUl;

                default:
                    return false;
            }
        }
    }
}
