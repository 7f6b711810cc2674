/*
 * Shows the Current_AC3_400V filter for the motor starter protector when an effective value fact
 * exists for the IEC main voltage filter and the type of switch is being prepared with no value or
 * with Starterkombination. GetEval combines three facts per check, and the asserted ShowFilterFact
 * is built from the available filter alone.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Shows the filter current AC3 400V only, if an IEC supply voltage is selected and
    /// the switch type is not set or is a starter combination
    /// </summary>
    internal class ShowFilterMotorStarterProtectorRule2 : Rule<IProductData>
    {
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, EffectiveFilterValueFact value1, FilterValuePreparationFact value2)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<EffectiveFilterValueFact>().AndFor<FilterValuePreparationFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, EffectiveFilterValueFact value1, FilterValuePreparationFact value2)
        {
            if (filter.FilterId != "MainArticleSelection.Current_AC3_400V")
            {
                return false;
            }

            // Only the presence of an effective fact for the IEC voltage filter is tested; which
            // voltage it holds does not matter.
            if (value1.FilterId != MainArticleSelectionIds.MainVoltageIec)
            {
                return false;
            }

            // With Starterkombination selected, this filter shows while TargetCurrent in
            // ShowFilterMotorStarterProtectorRule hides; with no type of switch, both show.
            return value2.FilterId == MainArticleSelectionIds.TypeOfSwitch && (!value2.HasValue || value2.Value.Id == MainArticleSelectionIds.GetSuffix("MainArticleSelection.TypeOfSwitch.Starterkombination"));
        }
    }
}
