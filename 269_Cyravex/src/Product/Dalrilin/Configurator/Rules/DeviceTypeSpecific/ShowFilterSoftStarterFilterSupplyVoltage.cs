/*
 * Hides main voltage values that do not belong to the selected standard. GetEval pairs each
 * SelectableFilterValueFact with an EffectiveFilterValueFact. For pairs where ShouldBeHidden is
 * true, it asserts a HideFilterValueFact carrying the selectable value's filter id and value. The
 * static IecVoltages and UlVoltages lists hold the value suffixes allowed under each standard and
 * are built once, when the class is first used.
 */
using System.Collections.Generic;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class ShowFilterSoftStarterFilterSupplyVoltage : Rule<IProductData>
    {
        /// <summary>
        /// Suffixes of the two Standard values, compared against the Id of the effective Standard
        /// value.
        /// </summary>
        private static readonly string StandardIec = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.IEC");
        private static readonly string StandardUl = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Standard.ULCSA");

        /// <summary>
        /// Voltage value suffixes kept visible under IEC; every other main voltage value is hidden
        /// while IEC is selected.
        /// </summary>
        private static readonly IList<string> IecVoltages = new List<string>
                                                                {
                                                                    MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.115V"),
                                                                    MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V"),
                                                                    MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V"),
                                                                    MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V"),
                                                                    MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V")
                                                                };

        /// <summary>
        /// Under UL, these are the only main voltage values left visible.
        /// </summary>
        private static readonly IList<string> UlVoltages = new List<string>
                                                               {
                                                                   MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.110_120V"),
                                                                   MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V"),
                                                                   MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V"),
                                                                   MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V"),
                                                                   MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V")
                                                               };

        /// <summary>
        /// Copies the selectable value so the hide fact names exactly the value to hide; the
        /// effective standard fact is not used here.
        /// </summary>
        private void CreateFact(HideFilterValueFact fact, SelectableFilterValueFact available, EffectiveFilterValueFact selected)
        {
            fact.FilterId = available.FilterId;
            fact.Value = available.Value;
        }

        protected override Evaluator GetEval()
        {
            return For<SelectableFilterValueFact>().AndFor<EffectiveFilterValueFact>().Where(ShouldBeHidden).Assert<HideFilterValueFact>(CreateFact);
        }

        private static bool ShouldBeHidden(SelectableFilterValueFact available, EffectiveFilterValueFact selected)
        {
            // Only the effective Standard value drives hiding; pairs with any other effective
            // value are ignored.
            if ( selected.FilterId != MainArticleSelectionIds.Standard )
            {
                return false;
            }

            if ( available.FilterId != MainArticleSelectionIds.MainVoltage )
            {
                return false;
            }

            // A selectable value without a Value cannot be compared with the lists and stays
            // visible.
            if ( available.Value == null )
            {
                return false;
            }

            if ( selected.Value.Id == StandardIec )
            {
                return !IecVoltages.Contains(available.Value.Id);
            }

            // Reached for UL or any other standard. Example: under UL, 460_480V returns false and
            // stays, while 400V returns true and is hidden. A standard that is neither IEC nor UL
            // hides every non-null main voltage value.
            return selected.Value.Id != StandardUl || !UlVoltages.Contains(available.Value.Id);
        }
    }
}
