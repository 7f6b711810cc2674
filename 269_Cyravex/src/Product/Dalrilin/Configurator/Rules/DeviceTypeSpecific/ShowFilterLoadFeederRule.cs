/*
 * Shows the load-feeder filters that belong to a switch family. GetEval makes IsVisible the
 * condition over an available filter and one value-preparation fact, and CreateFact copies the
 * filter's id and implementation into the ShowFilterFact. Family-specific filters defer to the
 * Is3Ra21Or3Ra22 and Is3Ra23Or3Ra24 checks inherited from LoadFeederRuleBase, applied to the value
 * fact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilterLoadFeederRule : LoadFeederRuleBase
    {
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
                #region 3RA21/3RA22
                // Case labels are matched by exact string equality. The Baugroesse ids, which use
                // a space rather than an underscore before the bracket, match only that exact
                // spelling.
                case "MainArticleSelection.Standard_(3RA21/3RA22)":
                case "MainArticleSelection.EinstellbarerAnsprechwertStrom_(3RA21/3RA22)":
                case "MainArticleSelection.Zuordnungsart_(3RA21/3RA22)":
                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_400V_(3RA21/3RA22)":
                case "MainArticleSelection.Aufbauart_(3RA21/3RA22)":
                case "MainArticleSelection.Baugroesse (3RA21/3RA22)":
                    return Is3Ra21Or3Ra22(value);
                #endregion
                #region 3RA21/3RA22 or 3RA23/3RA24
                // This shared filter needs no family check. Any TypeOfSwitch fact with a value
                // shows it, and a TypeOfSwitch fact without a value hides it.
                case "MainArticleSelection.AusfuehrungDesElektrischenAnschlussesHauptstromkreis":
                    return value.FilterId == "MainArticleSelection.TypeOfSwitch" && value.HasValue;
                #endregion
                #region 3RA23/3RA24
                case "MainArticleSelection.Standard_(3RA23/3RA24)":
                case "MainArticleSelection.Power50Hz_(3RA23/3RA24)":
                case "MainArticleSelection.Baugroesse (3RA23/3RA24)":
                    return Is3Ra23Or3Ra24(value);
                #endregion
                default:
                    return false;
            }
        }
    }
}
