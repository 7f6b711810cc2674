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
        private static void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            fact.FilterId = filter.FilterId;
            fact.Implementation = filter.Implementation;
        }

        protected override Evaluator GetEval()
        {
            // Each power, current or breaking capacity filter is matched against the effective
            // supply voltage of its standard.
            return For<AvailableFilterFact>().AndFor<EffectiveFilterValueFact>().Where(IsVisible).Assert<ShowFilterFact>(CreateFact);
        }

        private static bool IsVisible(AvailableFilterFact filter, EffectiveFilterValueFact value)
        {
            switch (filter.FilterId)
            {
                case MainArticleSelectionIds.PowerIEC_AC3_230V:
                    // Value.Id is read without a HasValue check, so an effective value fact is
                    // expected to always carry a value.
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_230V");

                case MainArticleSelectionIds.PowerIEC_AC3_400V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_400V");

                case MainArticleSelectionIds.PowerIEC_AC3_500V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_500V");

                case MainArticleSelectionIds.PowerIEC_AC3_690V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_690V");

                case MainArticleSelectionIds.PowerULCSA_208V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.208V");

                case MainArticleSelectionIds.PowerULCSA_240V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.240V");

                case MainArticleSelectionIds.PowerULCSA_480V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.480V");

                case MainArticleSelectionIds.PowerULCSA_600V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.600V");

                // There are only UL/CSA current filters for 480V and 600V; at 208V and 240V only
                // power filters appear.
                case MainArticleSelectionIds.CurrentULCSA_480V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.480V");

                case MainArticleSelectionIds.CurrentULCSA_600V:
                    return value.FilterId == MainArticleSelectionIds.NetzspannungULCSA && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungULCSA.600V");

                // The 240V breaking capacity filter is tied to the 230V IEC supply voltage, not to
                // a 240V value.
                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_240V":
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_230V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_400V":
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_400V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_500V":
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_500V");

                case "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_690V":
                    return value.FilterId == MainArticleSelectionIds.NetzspannungIEC && value.Value.Id == GetSuffix("MainArticleSelection.NetzspannungIEC.AC3_690V");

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
