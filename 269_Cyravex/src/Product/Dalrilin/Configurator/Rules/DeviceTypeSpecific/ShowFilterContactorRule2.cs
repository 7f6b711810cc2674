/*
 * Shows the contactor rating and control-supply filters that belong to the currently effective
 * voltage or supply-type value, matched against EffectiveFilterValueFact rather than a
 * value-preparation fact. GetEval makes IsVisible the condition over one available filter and one
 * effective value. CreateFact copies the filter's id and implementation into the asserted
 * ShowFilterFact. IsVisible ties each listed filter id to a parent filter id and one expected
 * option suffix; every other id is hidden.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    class ShowFilterContactorRule2 : Rule<IProductData>
    {
        /// <summary>
        /// Only the filter side is copied. The effective value serves purely as the condition and
        /// leaves nothing in the asserted fact.
        /// </summary>
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        /// <summary>
        /// Only one value fact is joined here, so each case can depend on a single parent filter.
        /// ShowFilterLoadFeederRule2 adds a second AndFor where two facts are needed.
        /// </summary>
        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>()
                .AndFor<EffectiveFilterValueFact>()
                .Where(IsVisible)
                .Assert<ShowFilterFact>(CreateFact);
        }

        /// <summary>
        /// Each case needs two things at once: the value fact must belong to the named parent
        /// filter, and its Id must equal the suffix of one specific option of that parent. A
        /// matching Id on a fact from a different filter still returns false, because the FilterId
        /// test is evaluated first.
        /// </summary>
        private static bool IsVisible(AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            switch (filter.FilterId)
            {
                #region IEC Filter AC1
                // The AC1 power filters map one-to-one onto the AC1 voltage options. For example,
                // an effective VoltageIEC value whose Id is the suffix of VoltageIEC.AC1_400V
                // shows PowerIEC_AC1_400V here, and CurrentIEC_AC1_400V through the current cases
                // below.
                case "MainArticleSelection.PowerIEC_AC1_230V":
                    {
                        // The expected suffix is resolved through GetSuffix on every call, instead
                        // of being held in a static field as ShowFilterContactorRule does.
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_230V");
                    }
                case "MainArticleSelection.PowerIEC_AC1_400V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_400V");
                    }
                case "MainArticleSelection.PowerIEC_AC1_690V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_690V");
                    }
                case "MainArticleSelection.PowerIEC_AC1_1000V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_1000V");
                    }
                #endregion IEC Filter AC1
                #region IEC Filter AC3 Power

                // AC3 power covers 230V, 400V, 690V and 1000V. There is no AC3 500V power case, so
                // a VoltageIEC.AC3_500V selection shows only CurrentIEC_AC3_500V among these
                // groups.
                case "MainArticleSelection.PowerIEC_AC3_230V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_230V");
                    }
                case "MainArticleSelection.PowerIEC_AC3_400V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_400V");
                    }
                case "MainArticleSelection.PowerIEC_AC3_690V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_690V");
                    }
                case "MainArticleSelection.PowerIEC_AC3_1000V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_1000V");
                    }
                #endregion IEC Filter AC3 Power
                #region IEC Filter AC1 Current
                // Current filters reuse the same voltage options as the power filters. One voltage
                // selection therefore makes the power filter and the current filter of the same
                // category and voltage visible together.
                case "MainArticleSelection.CurrentIEC_AC1_230V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_230V");
                    }
                case "MainArticleSelection.CurrentIEC_AC1_400V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_400V");
                    }
                case "MainArticleSelection.CurrentIEC_AC1_690V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_690V");
                    }
                case "MainArticleSelection.CurrentIEC_AC1_1000V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC1_1000V");
                    }
                #endregion IEC Filter AC1 Current
                #region IEC Filter AC3 Current
                case "MainArticleSelection.CurrentIEC_AC3_230V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_230V");
                    }
                case "MainArticleSelection.CurrentIEC_AC3_400V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_400V");
                    }
                // Only current has a 500V AC3 case. Without it, the AC3_500V voltage option would
                // show no rating filter through this rule.
                case "MainArticleSelection.CurrentIEC_AC3_500V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_500V");
                    }
                case "MainArticleSelection.CurrentIEC_AC3_690V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_690V");
                    }
                case "MainArticleSelection.CurrentIEC_AC3_1000V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.AC3_1000V");
                    }
                #endregion IEC Filter AC3 Current
                #region IEC Filter DC Current
                // The twelve DC current filters each map to the VoltageIEC option with the
                // identical tail after CurrentIEC_. They cover DC1 and DC3 at 24V and 110V, each
                // with 1Bahn, 2Bahn and 3Bahn variants. A new DC filter needs both a case here and
                // a matching voltage option.
                case "MainArticleSelection.CurrentIEC_DC1_24V_1Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_1Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC1_110V_1Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_1Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC1_24V_2Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_2Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC1_110V_2Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_2Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC1_24V_3Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_24V_3Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC1_110V_3Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC1_110V_3Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_24V_1Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_1Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_110V_1Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_1Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_24V_2Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_2Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_110V_2Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_2Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_24V_3Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_24V_3Bahn");
                    }
                case "MainArticleSelection.CurrentIEC_DC3_110V_3Bahn":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageIEC" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageIEC.DC3_110V_3Bahn");
                    }
                #endregion IEC Filter DC Current
                #region Steuerspannung

                // Control-supply filters depend on ControlSupplyVoltageType instead of VoltageIEC;
                // ShowFilterContactorRule decides when that type filter itself is shown. The two
                // stacked labels share one body, so choosing the AC type shows both the 50 Hz and
                // 60 Hz filters.
                case "MainArticleSelection.ControlSupplyVoltageAC50Hz":
                case "MainArticleSelection.ControlSupplyVoltageAC60Hz":
                    {
                        return value.FilterId == "MainArticleSelection.ControlSupplyVoltageType" && value.Value.Id == GetSuffix("MainArticleSelection.ControlSupplyVoltageType.AC");
                    }
                // The DC type shows only the DC control-supply filter.
                case "MainArticleSelection.ControlSupplyVoltageDC":
                    {
                        return value.FilterId == "MainArticleSelection.ControlSupplyVoltageType" && value.Value.Id == GetSuffix("MainArticleSelection.ControlSupplyVoltageType.DC");
                    }
                // The AC/DC type shows all three ACDC filters at once. Its expected suffix comes
                // from an option id that contains a slash, passed to GetSuffix unchanged.
                case "MainArticleSelection.ControlSupplyVoltageACDC_AC50Hz":
                case "MainArticleSelection.ControlSupplyVoltageACDC_AC60Hz":
                case "MainArticleSelection.ControlSupplyVoltageACDC_DC":
                    {
                        return value.FilterId == "MainArticleSelection.ControlSupplyVoltageType" && value.Value.Id == GetSuffix("MainArticleSelection.ControlSupplyVoltageType.AC/DC");
                    }
                #endregion Steuerspannung
                #region ULCSA Voltage Power

                // UL/CSA power filters depend on VoltageULCSA. The 208V and 240V options have only
                // a power filter, while 480V and 600V each show a current filter and a power
                // filter together.
                case "MainArticleSelection.PowerULCSA_208V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageULCSA" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageULCSA.208V");
                    }
                case "MainArticleSelection.PowerULCSA_240V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageULCSA" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageULCSA.240V");
                    }
                // Both labels fall into one body, so an effective VoltageULCSA.480V value shows
                // CurrentULCSA_480V and PowerULCSA_480V together.
                case "MainArticleSelection.CurrentULCSA_480V":
                case "MainArticleSelection.PowerULCSA_480V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageULCSA" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageULCSA.480V");
                    }
                case "MainArticleSelection.CurrentULCSA_600V":
                case "MainArticleSelection.PowerULCSA_600V":
                    {
                        return value.FilterId == "MainArticleSelection.VoltageULCSA" && value.Value.Id == GetSuffix("MainArticleSelection.VoltageULCSA.600V");
                    }
                #endregion ULCSA Voltage Power
                // Any filter id not listed, including the load-feeder ids with a 3RA suffix, is
                // rejected here.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Thin wrapper over MainArticleSelectionIds.GetSuffix that keeps the case bodies short.
        /// Each case passes the full option id and compares the result with the value's Id.
        /// </summary>
        private static string GetSuffix(string id)
        {
            return MainArticleSelectionIds.GetSuffix(id);
        }
    }
}
