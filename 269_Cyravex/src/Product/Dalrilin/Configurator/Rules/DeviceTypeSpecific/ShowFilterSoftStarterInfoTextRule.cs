/*
 * Shows the IEC or UL info text filter and the main voltage filter for the soft starter once a
 * Standard value is being prepared. IsVisible first reduces the preparation fact to two flags,
 * isIec and isUl, and rejects the pair when neither holds; the filter id then decides which flag
 * counts. CreateFact copies the filter's id and implementation into the asserted ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Filters which are only visible for soft starter
    /// </summary>
    internal class ShowFilterSoftStarterInfoTextRule : Rule<IProductData>
    {
        private static readonly string StandardIec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
        private static readonly string StandardUl = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");

        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<FilterValuePreparationFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact value)
        {
            // Both flags need the preparation fact to belong to Standard and to have a value; a
            // fact for any other filter sets neither flag.
            bool isIec = value.FilterId == MainArticleSelectionIds.Standard && value.HasValue && value.Value.Id == StandardIec;
            bool isUl = value.FilterId == MainArticleSelectionIds.Standard && value.HasValue && value.Value.Id == StandardUl;

            if (!isIec && !isUl)
            {
                return false;
            }

            switch (filter.FilterId)
            {
                case MainArticleSelectionIds.IecInfoText:
                    return isIec;

                case MainArticleSelectionIds.UlInfoText:
                    return isUl;

                // The main voltage filter shows for either standard, which supplies the
                // MainVoltage ShowFilterFact that ShowFilterSoftStarterSwitchingTypeRule waits
                // for.
                case MainArticleSelectionIds.MainVoltage:
                    return true;

                default:
                    return false;
            }
        }
    }
}
