/*
 * Builds the property-grid rows shown for an ET200S article in its device. The override starts
 * from the base filter's result and, when the article belongs to a device, loads that device
 * family's article properties and keeps only those whose conditions hold. A switch on each setting
 * name then decides whether to show the item. Some items are first adjusted in place, such as
 * numeric limits, defaults or the address-space choices. The static helpers read article values
 * through IProductService and device settings from the solution graph, and the switch is the only
 * caller of them.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter
{
    /// <summary>
    /// ET200S-specific filter. It returns either the base container or a new one built only from
    /// the items kept here.
    /// </summary>
    public class ArticlePropertyFilterEt200S : ArticlePropertyFilterBase
    {   
        /// <summary>
        /// Narrows the address-space combo box to the options that fit both the input and the
        /// output space. If either value is null or zero, the existing options are left untouched
        /// rather than emptied.
        /// </summary>
        private static void FilterAvailableAddressSpaceOptions(ValueWithUnit addressSpaceInput, ValueWithUnit addressSpaceOutput, PropertyGridComboBoxItem comboValuesKey)
        {
            if (addressSpaceOutput.IsNull || addressSpaceInput.IsNull)
            {
                return;
            }

            if (addressSpaceOutput.AsDouble() == 0 || addressSpaceInput.AsDouble() == 0)
            {
                return;
            }

            // A new collection is assigned below, so the combo item's previous option list is
            // replaced, not edited.
            var availableOptions = new System.Collections.ObjectModel.ObservableCollection<PossibleValueItem>();
            foreach (PossibleValueItem availableOption in comboValuesKey.PossibleValues)
            {
                int? maxByte = GetAdressSpaceByte(availableOption.Value as string);
                // An option is kept when its byte size fits the smaller of the two spaces. For
                // example, with input 16 and output 8 the limit is 8, so "4Byte" and "8Byte" stay
                // and "32Byte" is dropped. Unrecognised strings map to 0 and pass whenever the
                // limit is at least 0.
                if (maxByte <= Math.Min(addressSpaceOutput.AsInt(), addressSpaceInput.AsInt()))
                {
                    availableOptions.Add(availableOption);
                }
            }

            comboValuesKey.PossibleValues = availableOptions;
        }

        /// <summary>
        /// Maps the option values to byte counts; null or any other string yields 0.
        /// </summary>
        private static int GetAdressSpaceByte(string? adressSpaceByteString)
        {
            return adressSpaceByteString switch
            {
                "4Byte" => 4,
                "8Byte" => 8,
                "32Byte" => 32,
                _ => 0
            };
        }

        /// <summary>
        /// Reads the article's input and output address spaces by its Mlfb and filters the options
        /// only when both exist and the item is a combo box; otherwise the item stays as
        /// configured.
        /// </summary>
        private static void SetAdjustedAddressSpace(Article article, IProductService productService, PropertyGridItem key)
        {
            var addressSpaceInput = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");
            var addressSpaceOutput = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");

            if (!addressSpaceInput.IsNull && !addressSpaceOutput.IsNull && key is PropertyGridComboBoxItem)
            {
                FilterAvailableAddressSpaceOptions(addressSpaceInput, addressSpaceOutput, key as PropertyGridComboBoxItem);
            }
        }

        /// <summary>
        /// Sets the numeric limit to the total digital-output current, then sets the default and
        /// current value to half of it. The cast throws InvalidCastException if the item is not a
        /// numeric up-down.
        /// </summary>
        private static void SetSumCurrent(Article article, IProductService productService, PropertyGridItem key)
        {
            var outputCount = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputCount");
            var outputCurrent = productService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputCurrent");
            // Multiplication of the two unit values. For example, 8 outputs at 0.5 A give a
            // maximum of 4 and a default of 2.
            var outputSum = outputCount * outputCurrent;

            ((PropertyGridNumericUpDownItem)key).Max = outputSum.AsString(null, false);
            // The Max string is parsed with the invariant culture, so it must be in a form that
            // culture can read.
            key.DefaultValue = (double.Parse(((PropertyGridNumericUpDownItem)key).Max, CultureInfo.InvariantCulture) / 2).ToString(CultureInfo.InvariantCulture);
            // The current value is always overwritten with the default, discarding any earlier
            // entry.
            key.CurrentValue = key.DefaultValue;
        }

        /// <summary>
        /// Same half-of-maximum rule as SetSumCurrent, but the maximum comes directly from the
        /// article's SumCurrent400V value.
        /// </summary>
        private static void SetSumCurrent400V(Article article, IProductService productService, PropertyGridItem key)
        {
            ((PropertyGridNumericUpDownItem)key).Max = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent400V").AsString(null, false);
            key.DefaultValue = (double.Parse(((PropertyGridNumericUpDownItem)key).Max, CultureInfo.InvariantCulture) / 2).ToString(CultureInfo.InvariantCulture);
            key.CurrentValue = key.DefaultValue;
        }

        /// <summary>
        /// Shows the block only on the supply module of the first 400V load group that contains
        /// this article. Any other member of that group, or an article in no group, gets false.
        /// </summary>
        private static bool ShouldShowAddPenBlock(Article article, ISolutionGraph solutionGraph, IProductService productService, Device device)
        {
            var loadGroupWithAddPen = CalculationServiceEt200S.GetLoadGroups400V(device, solutionGraph, productService).FirstOrDefault(lg => lg.Modules.Contains(article));
            return loadGroupWithAddPen != null && loadGroupWithAddPen.ModuleWithSupply == article;
        }

        private static bool ShouldShowConfigurationControl(Device device)
        {
            // Exact, case-sensitive match against "True"; "true" or a non-string value hides the
            // item.
            return device.GetProperty("ConfigurationControl") as string == bool.TrueString;
        }

        /// <summary>
        /// Requires a truthy Failsafe setting and any FailsafeType other than "SolutionLocal". A
        /// missing or non-string FailsafeType counts as different and shows the item.
        /// </summary>
        private static bool ShouldShowFailsafeType(Device device)
        {
            return !ObjectExtension.IsFalsy(device.GetProperty("Failsafe")) && device.GetProperty("FailsafeType") as string != "SolutionLocal";
        }

        /// <summary>
        /// A null article or an article without a device gets the base result unchanged.
        /// </summary>
        public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article, ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService identifierService)
        {
            var result = base.GetFilteredPropertyItems(article, solutionGraph, productService, identifierService);

            if (null == article)
            {
                return result;
            }

            // Like the ET200SP filter, the base result is returned when the article maps to no
            // device.
            var device = solutionGraph.GetDevice(article);
            if (null == device)
            {
                return result;
            }

            // Holds the kept items. Any case that breaks before Add leaves the item out.
            List<PropertyGridItem> filteredProperties = [];

            var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
            var propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));

            // Only keys whose condition evaluates true for this article reach the switch; the
            // others are never shown.
            foreach (var key in propertyList.Keys.Where((key) => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService)))
            {
                switch (key.SettingName)
                {
                    case "AdjustedAddressSpace":
                        SetAdjustedAddressSpace(article, productService, key);
                        filteredProperties.Add(key);
                        break;
                    case "SumCurrent":
                        // The sum-current item appears only for articles rated 24 V whose voltage
                        // type is DC or AC/DC.
                        if (!SupportsDc24V(article, productService))
                        {
                            break;
                        }

                        SetSumCurrent(article, productService, key);
                        filteredProperties.Add(key);
                        break;
                    case "SumCurrent400V":
                        SetSumCurrent400V(article, productService, key);
                        filteredProperties.Add(key);
                        break;
                    case "FailsafeType":
                        if (!ShouldShowFailsafeType(device))
                        {
                            break;
                        }

                        filteredProperties.Add(key);
                        break;
                    case "ConfigurationControl":
                        if (!ShouldShowConfigurationControl(device))
                        {
                            break;
                        }

                        filteredProperties.Add(key);
                        break;
                    case "AddPenBlock":
                        if (!ShouldShowAddPenBlock(article, solutionGraph, productService, device))
                        {
                            break;
                        }

                        filteredProperties.Add(key);
                        break;
                    case "InfeedBySeparateDc24VoltPowerSupply":
                        if (!FilterActions.Dc24VInfeed.ShouldDisplay(article, productService, solutionGraph))
                        {
                            break;
                        }

                        filteredProperties.Add(key);
                        break;
                    default:
                        filteredProperties.Add(key);
                        break;
                }
            }

            // When nothing is kept, the base result is returned. Otherwise the new container
            // replaces it, and the base items are not merged in.
            if (filteredProperties.Count > 0)
            {
                result = new PropertyGridKeyValueContainer {
                    KeyValueContainer = article,
                    PropertyGridItems = filteredProperties
                };
            }

            return result;
        }
        private bool SupportsDc24V(Article article, IProductService productService)
        {
            return SupportsDc(article, productService) && Supports24V(article, productService);
        }

        private bool Supports24V(Article article, IProductService productService)
        {
            // Equality against 24 V as a unit value.
            return productService.GetArticlePropertyValue(article.Mlfb, "Voltage") == 24.As(Unit.Volt);
        }

        private bool SupportsDc(Article article, IProductService productService)
        {
            var voltageType = productService.GetArticlePropertyValue(article.Mlfb, "VoltageType");

            // Both "DC" and "AC/DC" count as DC support; any other type, or a missing value, does
            // not.
            return voltageType == "DC".As(Unit.String) || voltageType == "AC/DC".As(Unit.String);
        }
    }
}
