/*
 * Emits a HideWithoutAccessoryGroupFact for each available article that the chosen supply voltage
 * and switching type rule out. GetEval joins three things: a voltage preparation fact that has a
 * value, a switching type preparation fact, and each AvailableArticleFact. ShouldFilter then
 * decides per article, and CreateFact copies only the article's Mlfb into the new fact. For device
 * types in DeviceTypes.Dalrilin.SoftStarters3RW5, the switching type picks one of two voltage
 * tables, the table gives a PMD property key, and an article is kept only if it has that property.
 * For every other device type, each joined article gets the hide fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Accessories;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Business.SelectionTool.Constants;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific
{
    internal class HideSoftstartersByVoltageAndSwitchingTypeRule : Rule<IProductData>
    {
        /// <summary>
        /// These are compared with switchingType.Value.Id, so they are kept in the same GetSuffix
        /// form as the filter value Ids.
        /// </summary>
        private static readonly string SwitchingTypeStandard = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Standard");
        private static readonly string SwitchingTypeRoot3 = MainArticleSelectionIds.GetSuffix("MainArticleSelection.Schaltungsart.Wurzel3");

        /// <summary>
        /// Maps a voltage suffix to the PMD property key checked on articles when the switching
        /// type is standard or unset. It is looked up by voltage.Value.Id, and a voltage missing
        /// from the table makes ShouldFilter return true.
        /// </summary>
        private static readonly Dictionary<string, string> VoltageToPmdKey3Rw5Standard = new()
        {
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V"), "PMD_ACL819_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V"), "PMD_ACL821_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V"), "PMD_ACL831_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.690V"), "PMD_ACL833_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V"), "PMD_ACL903_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V"), "PMD_ACL904_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V"), "PMD_ACL905_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V"), "PMD_ACL906_001_000" }
        };

        /// <summary>
        /// Root 3 counterpart of the standard table. It has no 690V entry, so a 690V plus root 3
        /// selection finds no key and every 3RW5 article under it is hidden.
        /// </summary>
        private static readonly Dictionary<string, string> VoltageToPmdKey3Rw5Root3 = new()
        {
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.230V"), "PMD_ACL820_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.400V"), "PMD_ACL822_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.500V"), "PMD_ACL832_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.200_208V"), "PMD_ACL907_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.220_230V"), "PMD_ACL908_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.460_480V"), "PMD_ACL909_001_000" },
            { MainArticleSelectionIds.GetSuffix("MainArticleSelection.Netzspannung.575_600V"), "PMD_ACL910_001_000" }
        };

        /// <summary>
        /// Device type the rule was built for. It decides whether a switching type fact without a
        /// value may join, and whether the PMD tables are used at all.
        /// </summary>
        private readonly string _deviceTypeId;

        /// <summary>
        /// Ctor
        /// </summary>
        public HideSoftstartersByVoltageAndSwitchingTypeRule(string deviceTypeId)
        {
            _deviceTypeId = deviceTypeId;
        }

        protected override Evaluator GetEval()
        {
            return For<FilterValuePreparationFact>().Where(IsVoltageAndHasValue)
                .AndFor<FilterValuePreparationFact>().Where(IsSwitchingTypeAndHasValue)
                .AndFor<AvailableArticleFact>().Where(ShouldFilter)
                .Assert<HideWithoutAccessoryGroupFact>(CreateFact);
        }

        /// <summary>
        /// For 3RW5 device types a switching type fact without a value still joins, which is why
        /// ShouldFilter handles a null Value; other device types need a value. The voltage
        /// parameter is the fact joined earlier and is not read here.
        /// </summary>
        private bool IsSwitchingTypeAndHasValue(FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType)
        {
            return switchingType.FilterId == "MainArticleSelection.Schaltungsart" && (switchingType.HasValue || DeviceTypes.Dalrilin.SoftStarters3RW5.Contains(_deviceTypeId));
        }

        private static bool IsVoltageAndHasValue(FilterValuePreparationFact voltage)
        {
            return voltage.FilterId == "MainArticleSelection.Netzspannung" && voltage.HasValue;
        }

        /// <summary>
        /// Returns true when the article should be hidden. Example: a 3RW5 device with switching
        /// type unset and voltage 400V gets PMD_ACL821_001_000 from the standard table, so an
        /// article is hidden only when Data.HasProperty reports it lacks that key.
        /// </summary>
        private bool ShouldFilter(FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableArticleFact article)
        {

            if (!DeviceTypes.Dalrilin.SoftStarters3RW5.Contains(_deviceTypeId))
            {
                return true;
            }

            // A null value counts as standard. This only happens for 3RW5 types, the only ones
            // whose unset switching type passes the join.
            if (switchingType.Value == null || switchingType.Value.Id == SwitchingTypeStandard)
            {
                if (VoltageToPmdKey3Rw5Standard.TryGetValue(voltage.Value.Id, out string pmdKey))
                {
                    return !Data.HasProperty(article.Mlfb, pmdKey);
                }
            }
            else
            {
                // Any switching type other than standard or root 3 skips the lookup and reaches
                // the final return true.
                if (switchingType.Value.Id == SwitchingTypeRoot3 && VoltageToPmdKey3Rw5Root3.TryGetValue(voltage.Value.Id, out string pmdKey))
                {
                    return !Data.HasProperty(article.Mlfb, pmdKey);
                }
            }

            return true;
        }

        private static void CreateFact(HideWithoutAccessoryGroupFact fact, FilterValuePreparationFact voltage, FilterValuePreparationFact switchingType, AvailableArticleFact article)
        {
            fact.Mlfb = article.Mlfb;
        }
    }
}
