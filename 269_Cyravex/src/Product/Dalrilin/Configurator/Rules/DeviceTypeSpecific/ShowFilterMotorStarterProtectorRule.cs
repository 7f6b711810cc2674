/*
 * Decides which filters become visible for the motor starter protector, based on the value being
 * prepared for one other filter. GetEval pairs each AvailableFilterFact with a
 * FilterValuePreparationFact and runs IsVisible on the pair. Where IsVisible returns true, it
 * asserts a ShowFilterFact that CreateFact fills with the filter's id and implementation. The
 * filters form a chain: a value for Standard makes the type of switch visible, the chosen Standard
 * value picks the IEC or UL voltage filter, and the type of switch then decides the current and
 * trip class filters.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Filters which are only visible for motor starter protector
    /// </summary>
    internal class ShowFilterMotorStarterProtectorRule : Rule<IProductData>
    {
        /// <summary>
        /// The preparation fact is here only to match the evaluator's signature; only the available
        /// filter's id and implementation are copied.
        /// </summary>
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
            switch (filter.FilterId)
            {
                // Any value of Standard is enough; while Standard is empty this filter stays
                // hidden.
                case MainArticleSelectionIds.TypeOfSwitch:
                    return value.FilterId == MainArticleSelectionIds.Standard && value.HasValue;

                case MainArticleSelectionIds.MainVoltageIec:
                    return value.FilterId == MainArticleSelectionIds.Standard && value.HasValue && value.Value.Id == GetSuffix("MainArticleSelection.Standard.IEC");

                case MainArticleSelectionIds.MainVoltageUl:
                    return value.FilterId == MainArticleSelectionIds.Standard && value.HasValue && value.Value.Id == GetSuffix("MainArticleSelection.Standard.ULCSA");

                // Shown while the type of switch is still empty or holds anything but
                // Starterkombination, so clearing the selection shows the filter again.
                case MainArticleSelectionIds.TargetCurrent:
                    return value.FilterId == MainArticleSelectionIds.TypeOfSwitch && (!value.HasValue || value.Value.Id != GetSuffix("MainArticleSelection.TypeOfSwitch.Starterkombination"));

                case "MainArticleSelection.EinstellbarerAnsprechwertStrom":
                    return value.FilterId == MainArticleSelectionIds.TypeOfSwitch && (!value.HasValue || value.Value.Id != GetSuffix("MainArticleSelection.TypeOfSwitch.Starterkombination"));

                // Needs a selected type of switch equal to Motorschuetz or
                // MotorschuetzMitUeberlast; an empty selection hides it.
                case "MainArticleSelection.Ausloeseklasse":
                    return value.FilterId == MainArticleSelectionIds.TypeOfSwitch && value.HasValue && (value.Value.Id == GetSuffix("MainArticleSelection.TypeOfSwitch.Motorschuetz") || value.Value.Id == GetSuffix("MainArticleSelection.TypeOfSwitch.MotorschuetzMitUeberlast"));

                default:
                    return false;
            }
        }

        private static string GetSuffix(string id)
        {
            return MainArticleSelectionIds.GetSuffix(id);
        }
    }
}
