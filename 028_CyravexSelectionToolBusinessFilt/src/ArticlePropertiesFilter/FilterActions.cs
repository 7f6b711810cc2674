/*
 * Builds the filter actions for article property-grid keys: each public FilterAction pairs a key
 * name with a predicate on the article, product service and solution graph, and an action that
 * edits the PropertyGridItem by enabling it, bounding it or narrowing its choices. Article data is
 * read through IProductService by the article's Mlfb, and the device through ISolutionGraph.
 * IsDc24VOutputModule backs both a visibility predicate and the infeed enable rule, so changing it
 * affects both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter
{
    internal static class FilterActions
    {
        /// <summary>
        /// FilterPossibleRackLengthValues hands out copies or subsets of this list, never the
        /// shared collection itself; its filtering compares each item's Value with "160" and "245",
        /// so those strings must match exactly.
        /// </summary>
        private static readonly IReadOnlyCollection<PossibleValueItem> PossibleValueItems = new ReadOnlyCollection<PossibleValueItem>(
            new List<PossibleValueItem>
            {
                new("RackLength.Auto", "Auto"),
                new("RackLength.160", "160"),
                new("RackLength.245", "245"),
                new("RackLength.480", "482"),
                new("RackLength.530", "530"),
                new("RackLength.830", "830"),
                new("RackLength.2000", "2000")
            });

        /// <summary>
        /// Ignores its arguments and returns true for every article.
        /// </summary>
        private static bool AlwaysShow(Article article, IProductService productService, ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// A candidate module must satisfy the key's own conditions and also pass
        /// IsDc24VOutputModule; the &amp;&amp; skips the voltage lookups when the conditions fail.
        /// </summary>
        private static bool CanHaveInfeed(IProductService productService, Article a, List<Condition> conditions)
        {
            return ConditionEvaluator.Evaluate(a, conditions, productService) && IsDc24VOutputModule(productService, a);
        }

        private static double GetDoublePropertyValue(IProductService productService, Article article, string propertyName)
        {
            return productService.GetArticlePropertyValue(article.Mlfb, propertyName).AsDouble();
        }

        /// <summary>
        /// Qualifies in two ways: the digital output voltage is 24 V DC, or failing that, the
        /// general Voltage is 24 V DC and the article is in the DigitalOutput or DigitalInputOutput
        /// group. Example: Voltage 24 V DC in DigitalInputOutput gives true; in neither group,
        /// false.
        /// </summary>
        private static bool IsDc24VOutputModule(IProductService productService, Article article)
        {
            var voltageValue = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltage");
            var voltageTypeValue = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltageType");

            if (voltageValue == 24.As(Unit.Volt) && voltageTypeValue.AsString() == "DC")
            {
                return true;
            }

            var absoluteMaxInputVoltageValue = productService.GetArticlePropertyValue(article.Mlfb, "Voltage");
            var absoluteMaxInputVoltageTypeValue = productService.GetArticlePropertyValue(article.Mlfb, "VoltageType");

            var isDigitalIOModule = productService.IsMemberOfArticleGroup(article.Mlfb, "DigitalOutput") ||
                                    productService.IsMemberOfArticleGroup(article.Mlfb, "DigitalInputOutput");

            return absoluteMaxInputVoltageValue == 24.As(Unit.Volt) && absoluteMaxInputVoltageTypeValue.AsString() == "DC" && isDigitalIOModule;
        }

        /// <summary>
        /// The conditions come from the key's entry in the article properties of the device's
        /// family and type.
        /// </summary>
        private static void SetDc24VInfeed(IProductService productService, ISolutionGraph solutionGraph, Article article, PropertyGridItem key)
        {
            var device = solutionGraph.GetDevice(article);

            var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
            var deviceType = new DeviceType(device.DeviceTypeId, deviceFamily);
            var articleProperties = productService.GetArticleProperties(deviceFamily, deviceType);
            var conditions = articleProperties.GetKeyValue(key).ToList();

            // TakeWhile stops at the article, so only modules before it count: with A, B, article,
            // C only A and B are tested; if the article is absent, every module is tested.
            var articles = device.GetArticlesPluggedAnywhere<Module>(solutionGraph).TakeWhile(a => a != article);

            // Enabled is set both ways, so a previously enabled key is disabled when no earlier
            // module qualifies.
            key.Enabled = articles.Any(a => CanHaveInfeed(productService, a, conditions));
        }

        private static void SetSupplyVoltageConnected(IProductService productService, ISolutionGraph solutionGraph, Article article, PropertyGridItem key)
        {
            // Other keys and non-Interfacemodule articles are left untouched.
            if (key.SettingName != "SupplyVoltageConnected" || !productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"))
            {
                return;
            }

            var backplaneBusPowerConsumptionValue = productService.GetPropertyValueById(article.Mlfb, "PowerConsumptionBackplaneBus", false);

            key.Enabled = !backplaneBusPowerConsumptionValue.IsNull;
        }

        private static void FilterPossibleRackLengthValues(IProductService productService, ISolutionGraph solutionGraph, Article article, PropertyGridItem key)
        {
            var device = solutionGraph.GetDevice(article);

            // Only combo-box items carry a choice list; other item types are left as is.
            if (key is not PropertyGridComboBoxItem propertyGridComboBoxItem)
            {
                return;
            }

            // More than 4 slots drops 160 and 245 (five entries left); 4 or fewer drops only 160
            // (six left).
            if (device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                // Reduce the possible backplane-lengths, so that it does not exceed the ActiveBackplaneBusSlots-max.
                propertyGridComboBoxItem.PossibleValues = device.GetKeyValueAsInt("ActiveBackplaneBusSlots") > 4
                    ? PossibleValueItems.Where(item => !item.Value.Equals("160") && !item.Value.Equals("245")).ToList()
                    : PossibleValueItems.Where(item => !item.Value.Equals("160")).ToList();

                return;
            }

            // Restores the full list, undoing narrowing from an earlier call.
            propertyGridComboBoxItem.PossibleValues = PossibleValueItems.ToList();
        }

        /// <summary>
        /// The key must be a PropertyGridNumericUpDownItem, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private static void SetSumCurrent(IProductService productService, ISolutionGraph solutionGraph, Article article, PropertyGridItem key)
        {
            // set maximum possible value to count * current and set default-/placeholder-value to max/2
            var countValue = GetDoublePropertyValue(productService, article, "DigitalOutputCount");
            var currentValue = GetDoublePropertyValue(productService, article, "DigitalOutputCurrent");

            var propertyKey = (PropertyGridNumericUpDownItem)key;
            // Example: 16 outputs at 0.5 give Max "8" and default "4"; invariant culture keeps the
            // decimal point locale-independent.
            var sumCurrentDefaultValue = countValue * currentValue;

            propertyKey.Max = sumCurrentDefaultValue.ToString(CultureInfo.InvariantCulture);

            var defaultValue = (sumCurrentDefaultValue / 2).ToString(CultureInfo.InvariantCulture);
            key.DefaultValue = defaultValue;

            // An existing value is kept; Max and DefaultValue are refreshed on every call.
            if (string.IsNullOrEmpty(key.CurrentValue))
            {
                key.CurrentValue = defaultValue;
            }
        }

        private static bool ShowDc24VInfeed(Article article, IProductService productService, ISolutionGraph solutionGraph)
        {
            return IsDc24VOutputModule(productService, article);
        }

        /// <summary>
        /// Same first test as IsDc24VOutputModule without the Voltage and group fallback, so fewer
        /// articles pass.
        /// </summary>
        private static bool ShowIfDc24VoltDigitalOutpout(Article article, IProductService productService, ISolutionGraph solutionGraph)
        {
            var voltageValue = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltage");
            var voltageTypeValue = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltageType");

            return voltageValue == 24.As(Unit.Volt) && voltageTypeValue.AsString() == "DC";
        }

        /// <summary>
        /// Shares key name and action with SumCurrentS71500Et200Mp; only the visibility predicate
        /// differs.
        /// </summary>
        public static readonly FilterAction SumCurrent = new("SumCurrent", AlwaysShow, SetSumCurrent);

        public static readonly FilterAction SumCurrentS71500Et200Mp = new("SumCurrent", ShowIfDc24VoltDigitalOutpout, SetSumCurrent);

        public static readonly FilterAction Dc24VInfeedS71500Et200Mp = new("InfeedBySeparateDc24VoltPowerSupply", ShowIfDc24VoltDigitalOutpout, SetDc24VInfeed);

        public static readonly FilterAction SupplyVoltageConnectedEt200Mp = new("SupplyVoltageConnected", AlwaysShow, SetSupplyVoltageConnected);

        public static readonly FilterAction Dc24VInfeed = new("InfeedBySeparateDc24VoltPowerSupply", ShowDc24VInfeed, SetDc24VInfeed);

        public static readonly FilterAction RackLengthForActiveBackplaneBusSlotCount = new("RackLength", AlwaysShow, FilterPossibleRackLengthValues);
    }
}
