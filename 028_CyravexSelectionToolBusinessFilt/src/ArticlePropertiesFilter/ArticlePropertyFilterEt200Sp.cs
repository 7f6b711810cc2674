/*
 * Builds the property-grid rows shown for an ET200SP article, following the same flow as the
 * ET200S filter. Starting from the base result, it loads the device family's article properties
 * and keeps only those whose conditions evaluate true. A switch on each setting name either drops
 * the item or prepares it before keeping it. Preparation can mean filling energy-meter
 * address-space choices, setting current limits and defaults, or enabling a field. AL-type
 * articles get the 1L and 2L sum-current items, and all other articles get the single sum-current
 * item. The private helpers are called only from that switch and read article data by Mlfb through
 * IProductService.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter
{
    /// <summary>
    /// ET200SP-specific filter. If it keeps at least one item, it returns a container holding only
    /// those items.
    /// </summary>
    public class ArticlePropertyFilterEt200Sp : ArticlePropertyFilterBase
    {
        /// <summary>
        /// Text ids shown for the energy-meter address-space choices. Each one pairs with the
        /// stored value of the same suffix in SetAddressSpace.
        /// </summary>
        private const string In32Out12TextId = "AddressSpace.EnergyMeter.In32Out12";
        private const string In104Out12E3TextId = "AddressSpace.EnergyMeter.In104Out12e3";
        private const string In12Out12E2TextId = "AddressSpace.EnergyMeter.In12Out12e2";
        private const string In4Out12E1TextId = "AddressSpace.EnergyMeter.In4Out12e1";
        private const string In12Out12E0TextId = "AddressSpace.EnergyMeter.In12Out12e0";
        private const string In2Out2TextId = "AddressSpace.EnergyMeter.In2Out2";
        private const string InManualOut12TextId = "AddressSpace.EnergyMeter.InManualOut12";

        /// <summary>
        /// Returns the base result for a null article or an article the solution graph maps to no
        /// device.
        /// </summary>
        public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article, ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService identifierService)
        {
            var result = base.GetFilteredPropertyItems(article, solutionGraph, productService, identifierService);

            if (null == article)
            {
                return result;
            }

            var device = solutionGraph.GetDevice(article);

            if (null == device)
            {
                return result;
            }

            var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
            var propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));

            // Deferred LINQ query. Conditions are evaluated as the loop below walks the keys.
            var propertyItems = propertyList.Keys
                .Where((key) => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));

            var localeFilteredPropertyItems = new List<PropertyGridItem>();

            foreach (var key in propertyItems)
            {
                switch (key.SettingName)
                {
                    case "SupplyVoltageServoDrives":
                        // The accessory lookup expects the article to be a module. First throws
                        // InvalidOperationException if the module has no accessory that is a base
                        // unit.
                        var module = article as Module;
                        var baseUnit = solutionGraph.GetAccessories(module)
                            .First(a => Et200SpHelper.IsBaseUnit(productService, a.Mlfb));

                        // Servo supply voltage is offered only when that base unit carries an
                        // infeed.
                        if (!CalculationHelper.IsBuWithInfeed(productService, baseUnit))
                        {
                            break;
                        }

                        localeFilteredPropertyItems.Add(key);
                        break;
                    case "SumCurrent":
                        // AL articles use the 1L and 2L items instead, so this single sum-current
                        // item is skipped for them.
                        if (IsAlArticle(article, productService))
                        {
                            break;
                        }

                        var maxSumCurrent = Et200SpHelper.CalculateMaxSumCurrent(device, article.Mlfb, productService);

                        // Written as a negation, so the item is hidden unless the maximum is
                        // strictly above 0 A. For example, a maximum of 0 A hides it.
                        if (!(maxSumCurrent > ValueWithUnit.Create(0d, Unit.Ampere)))
                        {
                            break;
                        }

                        SetMaxSumCurrent(article, key, maxSumCurrent, productService);
                        localeFilteredPropertyItems.Add(key);
                        break;
                    // The 1L and 2L items are the reverse case and appear only for AL articles.
                    case "SumCurrent1L":
                        if (!IsAlArticle(article, productService))
                        {
                            break;
                        }

                        SetMaxSumCurrent1L(key, article, productService);
                        localeFilteredPropertyItems.Add(key);
                        break;
                    case "SumCurrent2L":
                        if (!IsAlArticle(article, productService))
                        {
                            break;
                        }

                        SetMaxSumCurrent2L(key, article, productService);
                        localeFilteredPropertyItems.Add(key);
                        break;
                    // Fills the choice list for energy meters before the item is shown.
                    case "AdressSpace":
                        SetAddressSpace(article, productService, key);
                        localeFilteredPropertyItems.Add(key);
                        break;
                    case "AddressSpaceInput":
                        var currentAdressSpace = GraphPropertiesHelper.GetStringProperty(article, "AdressSpace");
                        // The input field is always listed but is editable only while the
                        // article's chosen address space is "InManualOut12".
                        key.Enabled = "InManualOut12" == currentAdressSpace;
                        localeFilteredPropertyItems.Add(key);
                        break;
                    // Sets the 500V limits and default on the item.
                    case "SumCurrent500V":
                        SetSumCurrent500V(article, productService, key);
                        localeFilteredPropertyItems.Add(key);
                        break;
                    // Shown only when the device enables configuration control and no dummy base
                    // unit is attached.
                    case "ConfigurationControlBaseUnit":
                        if (!ShouldShowConfigurationControlBaseUnitProperty(article, solutionGraph, productService))
                        {
                            break;
                        }

                        localeFilteredPropertyItems.Add(key);
                        break;
                    default:
                        localeFilteredPropertyItems.Add(key);
                        break;
                }
            }

            // With no kept items the base result is returned unchanged.
            if (localeFilteredPropertyItems.Any())
            {
                result = new PropertyGridKeyValueContainer
                {
                    KeyValueContainer = article,
                    PropertyGridItems = localeFilteredPropertyItems
                };
            }

            return result;
        }

        /// <summary>
        /// AL means membership in device type "ET200_AL", checked by the article's Mlfb.
        /// </summary>
        private static bool IsAlArticle(Article module, IProductService productService) => productService.IsMemberOfDeviceType(module.Mlfb, "ET200_AL");

        /// <summary>
        /// Throws ArgumentNullException for a null article or product service. Items that are not
        /// combo boxes are left alone.
        /// </summary>
        private void SetAddressSpace(Article article, IProductService productService, PropertyGridItem propertyItem)
        {
            ArgumentNullException.ThrowIfNull(article);
            ArgumentNullException.ThrowIfNull(productService);

            if (propertyItem is PropertyGridComboBoxItem comboBoxItem)
            {
                // The 400V group is checked first, so an article in both groups gets the
                // two-option list. An article in neither group keeps whatever options the item
                // already had.
                if (productService.IsMemberOfArticleGroup(article.Mlfb, "EnergyMeter400V"))
                {
                    List<PossibleValueItem> comboValues =
                    [
                        new (In32Out12TextId, "In32Out12"),
                        new (In2Out2TextId, "In2Out2"),
                    ];
                    comboBoxItem.PossibleValues = comboValues;
                } else if (productService.IsMemberOfArticleGroup(article.Mlfb, "EnergyMeter480V"))
                {
                    List<PossibleValueItem> comboValues =
                    [
                        new (In32Out12TextId, "In32Out12"),
                        new (In104Out12E3TextId, "In104Out12e3"),
                        new (In12Out12E2TextId, "In12Out12e2"),
                        new (In4Out12E1TextId, "In4Out12e1"),
                        new (In12Out12E0TextId, "In12Out12e0"),
                        new (In2Out2TextId, "In2Out2"),
                        new (InManualOut12TextId, "InManualOut12"),
                    ];
                    comboBoxItem.PossibleValues = comboValues;
                }

                // The default becomes "In32Out12" when that value is among the options, otherwise
                // null.
                comboBoxItem.DefaultValue = comboBoxItem.PossibleValues.FirstOrDefault((item) => item.Value?.ToString() == "In32Out12")?.Value?.ToString();
            }
        }

        /// <summary>
        /// Sets the maximum in amperes, then takes the default and minimum from stored article
        /// values where they exist. Unlike the 500V setter, a user's current value is kept.
        /// </summary>
        private static void SetMaxSumCurrent(Article article, PropertyGridItem key, ValueWithUnit maxSumCurrent, IProductService productService)
        {
            var valueItem = (PropertyGridNumericUpDownItem)key;
            valueItem.Max = maxSumCurrent.AsUnit(Unit.Ampere).AsString(null, false);

            var defaultSumCurrent = productService.GetPropertyValueById(article.Mlfb, "DefaultSumCurrent", false);
            var minSumCurrent = productService.GetPropertyValueById(article.Mlfb, "MinSumCurrent", false);

            if (!defaultSumCurrent.IsNull)
            {
                valueItem.DefaultValue = defaultSumCurrent.AsUnit(Unit.Ampere).ToString();
            }
            else
            {
                // Without a stored default, the default is derived from the maximum by the helper.
                key.DefaultValue = Et200SpHelper.CalculateDefaultSumCurrent(maxSumCurrent).AsString(null, false);
            }

            if (!minSumCurrent.IsNull)
            {
                valueItem.Min = minSumCurrent.AsUnit(Unit.Ampere).ToString();
            }

            // Only an empty current value is replaced by the default.
            if (string.IsNullOrEmpty(key.CurrentValue))
            {
                key.CurrentValue = key.DefaultValue;
            }
        }

        /// <summary>
        /// Maximum and minimum come from the article's 500V values. The default equals the maximum,
        /// and the current value is always overwritten.
        /// </summary>
        private static void SetSumCurrent500V(Article article, IProductService productService, PropertyGridItem key)
        {
            PropertyGridNumericUpDownItem valueItem = (PropertyGridNumericUpDownItem)key;
            valueItem.Max = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent500V").AsString(null, false);
            valueItem.Min = productService.GetArticlePropertyValue(article.Mlfb, "MinSumCurrent500V").AsString(null, false);
            // Parsing and reformatting with the invariant culture turns the Max string into the
            // default text. Max must therefore parse as an invariant number, or a FormatException
            // is thrown.
            key.DefaultValue = double.Parse(valueItem.Max, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            key.CurrentValue = key.DefaultValue;
        }

        private static bool ShouldShowConfigurationControlBaseUnitProperty(Article module, ISolutionGraph solutionGraph, IProductService productService)
        {
            if (null == module)
            {
                return false;
            }

            string deviceConfigurationControlSetting = solutionGraph.GetDevice(module).GetProperty("ConfigurationControl") as string;
            // A missing setting hides the item. bool.Parse accepts "True" or "true", and any other
            // text throws FormatException.
            if (deviceConfigurationControlSetting == null || !bool.Parse(deviceConfigurationControlSetting))
            {
                return false;
            }

            // A single dummy base unit among the module's accessories hides the item.
            return !module.GetAccessories(solutionGraph).Any((accessory) => IsDummyBaseUnit(accessory, productService));
        }

        /// <summary>
        /// A dummy base unit is an accessory in both the "BaseUnit" and "PseudoArticle" article
        /// groups.
        /// </summary>
        private static bool IsDummyBaseUnit(Accessory article, IProductService productService)
        {
            return productService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit") && productService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle");
        }

        /// <summary>
        /// Sets the 1L maximum from SumCurrent1LMax and fills an empty current value with the
        /// item's existing default.
        /// </summary>
        private void SetMaxSumCurrent1L(PropertyGridItem key, Article article, IProductService productService)
        {
            var maxSumCurrent1L = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent1LMax");

            // A missing maximum becomes 0, so the upper limit is "0".
            double value = maxSumCurrent1L.IsNull ? 0 : maxSumCurrent1L.AsDouble();
            ((PropertyGridNumericUpDownItem)key).Max = value.ToString(CultureInfo.InvariantCulture);

            if (string.IsNullOrEmpty(key.CurrentValue))
            {
                key.CurrentValue = key.DefaultValue;
            }
        }

        /// <summary>
        /// Same as the 1L setter but reads SumCurrent2LMax, with a missing value again giving a
        /// maximum of 0.
        /// </summary>
        private void SetMaxSumCurrent2L(PropertyGridItem key, Article article, IProductService productService)
        {
            var maxSumCurrent2L = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax");

            double value = maxSumCurrent2L.IsNull ? 0 : maxSumCurrent2L.AsDouble();
            ((PropertyGridNumericUpDownItem)key).Max = value.ToString(CultureInfo.InvariantCulture);

            if (string.IsNullOrEmpty(key.CurrentValue))
            {
                key.CurrentValue = key.DefaultValue;
            }
        }
    }
}
