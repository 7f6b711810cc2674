/*
 * Shows the control-supply and voltage filters of the load-feeder families, which need two facts
 * at once. GetEval makes IsVisible the condition over an available filter and two
 * value-preparation facts. value2 selects the family through the base class checks, and value1
 * carries the parent selection the filter depends on. CreateFact copies only the filter's id and
 * implementation into the ShowFilterFact.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilterLoadFeederRule2 : LoadFeederRuleBase
    {
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value1, FilterValuePreparationFact value2)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>()
                .AndFor<FilterValuePreparationFact>()
                .AndFor<FilterValuePreparationFact>()
                .Where(IsVisible)
                .Assert<ShowFilterFact>(CreateFact);
        }

        /// <summary>
        /// The two facts have distinct roles, so their order in the parameter list matters. The
        /// family check reads only value2, and the parent-filter test reads only value1.
        /// </summary>
        private static bool IsVisible(AvailableFilterFact filter, FilterValuePreparationFact value1, FilterValuePreparationFact value2)
        {
            // When this check succeeds, the first switch decides alone, since its default returns
            // false. In that case a 3RA23/3RA24 filter id never reaches the second block.
            if (Is3Ra21Or3Ra22(value2))
            {
                switch (filter.FilterId)
                {
                    #region 3RA21/3RA22
                    // Any chosen standard for the family shows the supply-type filter. The voltage
                    // filter below additionally needs the Id IEC_3RA21_3RA22.
                    case "MainArticleSelection.ControlSupplyVoltageType_(3RA21/3RA22)":
                        {
                            return value1.FilterId == "MainArticleSelection.Standard_(3RA21/3RA22)" && value1.HasValue;
                        }
                    case "MainArticleSelection.VoltageIEC_(3RA21/3RA22)":
                        {
                            return value1.FilterId == "MainArticleSelection.Standard_(3RA21/3RA22)" && value1.HasValue && value1.Value.Id == "IEC_3RA21_3RA22";
                        }
                    #endregion
                    #region ControlSupplyVoltage 3RA21/3RA22
                    // Here the Ids are compared with literal strings, not GetSuffix results. A
                    // supply type of AC shows both frequency filters, DC shows one filter, and
                    // AC/DC shows all three ACDC filters.
                    case "MainArticleSelection.ControlSupplyVoltageAC50Hz_(3RA21/3RA22)":
                    case "MainArticleSelection.ControlSupplyVoltageAC60Hz_(3RA21/3RA22)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA21/3RA22)" && value1.HasValue && value1.Value.Id == "AC";
                    case "MainArticleSelection.ControlSupplyVoltageDC_(3RA21/3RA22)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA21/3RA22)" && value1.HasValue && value1.Value.Id == "DC";
                    case "MainArticleSelection.ControlSupplyVoltageACDC_AC50Hz_(3RA21/3RA22)":
                    case "MainArticleSelection.ControlSupplyVoltageACDC_AC60Hz_(3RA21/3RA22)":
                    case "MainArticleSelection.ControlSupplyVoltageACDC_DC_(3RA21/3RA22)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA21/3RA22)" && value1.HasValue && value1.Value.Id == "AC/DC";
                    #endregion ControlSupplyVoltage 3RA21/3RA22
                    default:
                        return false;
                }
            }

            // Mirrors the first block for the other family. It reads parent filters with the
            // (3RA23/3RA24) suffix and expects the standard Id IEC_3RA23_3RA24.
            if (Is3Ra23Or3Ra24(value2))
            {
                // This switch has no default, so an unmatched filter id falls through to the final
                // false.
                switch (filter.FilterId)
                {
                    #region 3RA23/3RA24
                    case "MainArticleSelection.ControlSupplyVoltageType_(3RA23/3RA24)":
                        return value1.FilterId == "MainArticleSelection.Standard_(3RA23/3RA24)" && value1.HasValue;
                    case "MainArticleSelection.VoltageIEC_(3RA23/3RA24)":
                        return value1.FilterId == "MainArticleSelection.Standard_(3RA23/3RA24)" && value1.HasValue && value1.Value.Id == "IEC_3RA23_3RA24";
                    #endregion
                    #region ControlSupplyVoltage 3RA23/3RA24
                    case "MainArticleSelection.ControlSupplyVoltageAC50Hz_(3RA23/3RA24)":
                    case "MainArticleSelection.ControlSupplyVoltageAC60Hz_(3RA23/3RA24)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA23/3RA24)" && value1.HasValue && value1.Value.Id == "AC";
                    case "MainArticleSelection.ControlSupplyVoltageDC_(3RA23/3RA24)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA23/3RA24)" && value1.HasValue && value1.Value.Id == "DC";
                    case "MainArticleSelection.ControlSupplyVoltageACDC_AC50Hz_(3RA23/3RA24)":
                    case "MainArticleSelection.ControlSupplyVoltageACDC_AC60Hz_(3RA23/3RA24)":
                    case "MainArticleSelection.ControlSupplyVoltageACDC_DC_(3RA23/3RA24)":
                        return value1.FilterId == "MainArticleSelection.ControlSupplyVoltageType_(3RA23/3RA24)" && value1.HasValue && value1.Value.Id == "AC/DC";
                        #endregion ControlSupplyVoltage 3RA23/3RA24
                }
            }

            // Reached when neither family check matches value2, or when the second family matches
            // but the filter id is not among its cases.
            return false;
        }
    }
}
