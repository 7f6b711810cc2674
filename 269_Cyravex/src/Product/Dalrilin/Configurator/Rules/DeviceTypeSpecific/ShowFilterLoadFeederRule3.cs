/*
 * Shows the AC3 400V power and current filters of each load-feeder family once that family's IEC
 * voltage filter has the effective value AC3_400V. GetEval makes IsVisible the condition over an
 * available filter and one effective value. CreateFact copies the filter's id and implementation
 * into the ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilterLoadFeederRule3 : LoadFeederRuleBase
    {
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>()
                .AndFor<EffectiveFilterValueFact>()
                .Where(IsVisible)
                .Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            switch (filter.FilterId)
            {
                #region With 3Ra21 Or 3rA22
                case "MainArticleSelection.PowerIEC_AC3_400V_(3RA21/3RA22)":
                case "MainArticleSelection.CurrentIEC_AC3_400V_(3RA21/3RA22)":
                    // A fact for any other filter breaks out to the false result. The Id is
                    // compared with the literal AC3_400V rather than a GetSuffix result.
                    if (value.FilterId == "MainArticleSelection.VoltageIEC_(3RA21/3RA22)")
                        return value.Value.Id == "AC3_400V";
                    break;
                #endregion
                #region With 3Ra23 Or 3rA24
                // This family has only a current filter here. Its id uses a hyphen between AC3 and
                // 400V, so it matches only that exact spelling.
                case "MainArticleSelection.CurrentIEC_AC3-400V_(3RA23/3RA24)":
                    if (value.FilterId == "MainArticleSelection.VoltageIEC_(3RA23/3RA24)")
                        return value.Value.Id == "AC3_400V";
                    break;
                #endregion With 3Ra23 Or 3rA24
            }

            return false;
        }
    }
}
