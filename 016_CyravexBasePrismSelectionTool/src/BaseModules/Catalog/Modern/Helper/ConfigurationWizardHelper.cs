/*
 * Reads typed values from business objects, which must also be IGraphElement instances, and builds
 * CPU configuration articles for an IPC. GetArticlesForCpuConfigurations walks the IPC's product
 * definition graph from the selected product type to the CPU group and its option list. It keeps
 * one option value per CPU marketing family that has a PassMark rating, and turns each into an
 * Article whose MLFB the IPC service derives with that value selected. The Property*Value methods
 * turn missing or mistyped properties into false, 0 or an empty string instead of failing.
 */
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.XGraph;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    internal static class ConfigurationWizardHelper
    {
        /// <summary>
        /// Compared exactly against the names of groups below the selected product type.
        /// </summary>
        private const string CpuGroupName = "Prozessor";
        /// <summary>
        /// Searched in this order, so an option value containing more than one of these names is
        /// grouped under the first one listed.
        /// </summary>
        private static readonly string[] CpuMarketingNames =
        {
            "Atom", "Celeron", "Pentium", "Core i3", "Core i5", "Core i7", "Xeon E3",
        };

        /// <summary>
        /// Extracts the Active status property of an IBusinessObject.
        /// </summary>
        /// <param name="businessObject">The business object to get the property from.</param>
        /// <returns>The value of an Active status property.</returns>
        public static bool GetActivStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Active");
        }

        private static Article ArticleFromCpuOption(
            IIpcService ipcService,
            IProductDefinitionGraph productDefinitionGraph,
            KeyValuePair<string, OptionListValue> kvp)
        {
            return new Article(ipcService.GetIpcMlfbWithSelectedListOptionValue(
                productDefinitionGraph, kvp.Value))
            {
                Name = kvp.Key,
            };
        }

        private static IEnumerable<Article> CreateConfigurationsForOptionListValues(
            IIpcService ipcService,
            IProductDefinitionGraph productDefinitionGraph,
            Dictionary<string, OptionListValue> optionValues)
        {
            // Select is lazy, so the IPC service computes each MLFB only when the result is
            // enumerated, and again on each further enumeration.
            return optionValues.Select(
                kvp => ArticleFromCpuOption(ipcService, productDefinitionGraph, kvp));
        }

        private static string ExtractCpuGroupName(string listOptionName)
        {
            // Returns null when the option value contains none of the names. The match is a
            // case-sensitive substring test.
            return CpuMarketingNames.FirstOrDefault(listOptionName.Contains);
        }

        public static bool GetHiddenStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "IsHidden");
        }

        /// <summary>
        /// Extracts the value of an IconType property.
        /// </summary>
        /// <param name="businessObject">The business object to get the property from.</param>
        /// <returns>The value of an Icontype status property.</returns>
        public static string GetIconType(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "IconType");
        }

        public static object GetOptionDefaultValue(IBusinessObject businessObject)
        {
            // Returns the raw property object, leaving any type conversion to the caller.
            return ((IGraphElement)businessObject).GetProperty("DefaultValue");
        }

        public static string GetOptionValue(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "Value");
        }

        /// <summary>
        /// Declared as an extension method, so it can also be called as
        /// businessObject.GetSelectedStatus().
        /// </summary>
        public static bool GetSelectedStatus(this IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Selected");
        }

        /// <summary>
        /// Extracts the value of a SelectionMode property.
        /// </summary>
        /// <param name="businessObject">The business object to get the property from.</param>
        /// <returns>The value of an SelectionMode status property.</returns>
        public static string GetSelectionMode(IBusinessObject businessObject)
        {
            return PropertyStringValue(businessObject, "SelectionMode");
        }

        public static string GetStatus(IBusinessObject businessObject)
        {
            // ToString is called on the raw value directly, so the Status property must be present
            // and non-null, unlike in PropertyStringValue.
            return ((IGraphElement)businessObject).GetProperty("Status").ToString();
        }

        public static IEnumerable<Article> GetArticlesForCpuConfigurations(IIpcService ipcService, string identifiable)
        {
            // A missing structure, product type or CPU group yields an empty sequence, but a CPU
            // group without an OptionList throws.
            if (ipcService.GetIpcTypeStructure(identifiable) is not IProductDefinitionGraph pdg)
            {
                return Enumerable.Empty<Article>();
            }

            var productType = pdg.GetSelectedProductType();
            if (productType is null)
            {
                return Enumerable.Empty<Article>();
            }

            var cpuGroup = pdg.GetGroupsFromParent(productType)
                .FirstOrDefault(grp => grp.Name == CpuGroupName);
            if (cpuGroup is null)
            {
                return Enumerable.Empty<Article>();
            }

            var optionList = pdg.GetOptionsFromGroup(cpuGroup).OfType<OptionList>().FirstOrDefault();
            if (optionList is null)
            {
                throw new CatalogPresenterException("CPU option (OptionList) not found for IPC " + identifiable);
            }

            // DistinctBy keeps the first value per marketing family, which makes the keys unique
            // so ToDictionary cannot throw on duplicates. For example, two "Core i5" options give
            // one entry, keyed and later named "Core i5".
            var optionValues = pdg.GetOptionListValuesFromOption(optionList)
                .Where(IpcAssistentPerformanceCalculationHelper.HasPassMarkRating)
                .Where(opt => !string.IsNullOrEmpty(ExtractCpuGroupName(opt.Value)))
                .DistinctBy(opt => ExtractCpuGroupName(opt.Value))
                .ToDictionary(
                    opt => ExtractCpuGroupName(opt.Value),
                    opt => opt);

            return CreateConfigurationsForOptionListValues(ipcService, pdg, optionValues);
        }

        /// <summary>
        /// Extracts the Visible status property of an IBusinessObject.
        /// </summary>
        /// <param name="businessObject">The business object to get the property from.</param>
        /// <returns>The value of an Visible status property.</returns>
        public static bool GetVisibleStatus(IBusinessObject businessObject)
        {
            return PropertyBoolValue(businessObject, "Visible");
        }

        public static bool PropertyBoolValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentNullException(nameof(propertyKey));
            }

            // True only for a boxed true; a missing property or a value of another type gives
            // false.
            return ((IGraphElement)businessObject).GetProperty(propertyKey) is bool value && value;
        }
        
        public static double PropertyDoubleValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentNullException(nameof(propertyKey));
            }

            // The as double? conversion yields null for any value not boxed as double, including a
            // boxed int, so such values read as 0.
            return (((IGraphElement)businessObject).GetProperty(propertyKey) as double?) ?? 0;
        }
        
        public static string PropertyStringValue(IBusinessObject businessObject, string propertyKey)
        {
            ArgumentNullException.ThrowIfNull(businessObject);
            if (string.IsNullOrEmpty(propertyKey))
            {
                throw new ArgumentNullException(nameof(propertyKey));
            }
            
            // A null property value reads as an empty string, and any other value is converted
            // with ToString.
            return ((IGraphElement)businessObject).GetProperty(propertyKey)?.ToString() ?? string.Empty;
        }
    }
}
