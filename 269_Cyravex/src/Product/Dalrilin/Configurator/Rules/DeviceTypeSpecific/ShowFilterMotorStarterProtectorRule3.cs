/*
 * Makes each voltage-specific power, current and short circuit breaking capacity filter visible
 * only when the effective value of the matching main voltage filter, IEC or UL, is the voltage
 * that filter belongs to. GetEval pairs each AvailableFilterFact with an EffectiveFilterValueFact.
 * IsVisible maps the filter id to one required voltage filter id and one required value suffix.
 * CreateFact then copies the filter's id and implementation into the asserted ShowFilterFact.
 * Filter ids not listed in the switch are never shown by this rule.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    /// <summary>
    /// Shows the power, current and short circuit breaking capacity filters
    /// matching the selected supply voltage
    /// </summary>
    internal class ShowFilterMotorStarterProtectorRule3 : Rule<IProductData>
    {
        /// <summary>
        /// Only the available filter's data reaches the new fact; the effective value fact serves
        /// just to decide the match.
        /// </summary>
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            return For<AvailableFilterFact>().AndFor<EffectiveFilterValueFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        /// <summary>
        /// Example: with MainVoltageIec effective at AC3_400V, PowerIecAc3At400V and
        /// KurzschlussausschaltvermoegenIEC_AC_400V pass, while the 230V, 500V and 690V IEC filters
        /// fail for that pair. Every UL filter fails as well, because its case asks for
        /// MainVoltageUl as the filter id.
        /// </summary>
        private static bool IsVisible(AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            switch (filter.FilterId)
            {
                // Each case needs both the right voltage filter id and the right value suffix, so
                // a matching suffix under the other standard's filter id does not count.
                case MainArticleSelectionIds.PowerIecAc3At230V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_230V");

                case MainArticleSelectionIds.PowerIecAc3At400V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_400V");

                case MainArticleSelectionIds.PowerIecAc3At500V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_500V");

                case MainArticleSelectionIds.PowerIecAc3At690V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_690V");

                case MainArticleSelectionIds.PowerUlAt208V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.208V");

                case MainArticleSelectionIds.PowerUlAt240V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.240V");

                case MainArticleSelectionIds.PowerUlAt480V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.480V");

                case MainArticleSelectionIds.PowerUlAt600V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.600V");

                // The UL current filters reuse the 480V and 600V values of the UL power filters,
                // so selecting 480V shows both PowerUlAt480V and CurrentUlAt480V.
                case MainArticleSelectionIds.CurrentUlAt480V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.480V");

                case MainArticleSelectionIds.CurrentUlAt600V:
                    return value.FilterId == MainArticleSelectionIds.MainVoltageUl && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.600V");

                // The 240V breaking capacity filter is tied to the AC3_230V voltage value, which
                // also shows PowerIecAc3At230V.
                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_240V":
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_230V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_400V":
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_400V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_500V":
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_500V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_690V":
                    return value.FilterId == MainArticleSelectionIds.MainVoltageIec && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_690V");

                // Any other filter id, including the voltage filters themselves, is not shown by
                // this rule.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Short wrapper so the many cases above can call the suffix lookup without the
        /// MainArticleSelectionIds prefix.
        /// </summary>
        private static string GetSuffix(string id)
        {
            return MainArticleSelectionIds.GetSuffix(id);
        }
    }
}
