/*
 * Hides and deactivates three optional-interface options in the accessory graph when the catalog
 * article does not report support for them. FilterItems goes straight to
 * SetOptionalInterfaceOption, which reads the article property SupportsOptionalInterface through
 * the product service and returns early when it is true. Otherwise
 * DeactivateOptionalInterfaceOptions takes the first accessory group, looks up the header, option
 * and selection options by name via GetOption, and sets DefaultVisible and DefaultActive to false
 * on each. Device, slot and solution graph are not used; HasAccessoriesType always returns true
 * and MapAccessoryMlfbs returns its input unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class CpuS7400 : IAccessoryTypeFilter
    {
        private readonly IProductService _productService;
        /// <summary>
        /// These three names are matched exactly against Option.Name within the first accessory
        /// group.
        /// </summary>
        private const string OptionalInterfaceHeader = "OptionalInterfaceHeader";
        private const string OptionalInterfaceOption = "OptionalInterface";
        private const string OptionalInterfaceSelection = "OptionalInterfaceSelection";

        public CpuS7400(IProductService productService)
        {
            _productService = productService;
        }

        public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
                                IEnumerable<Group> accessoryGroups, Device device, Slot slot,
                                ISolutionGraph solutionGraph)
        {
            // Only the catalog article decides the outcome; device, slot and solution graph play
            // no part.
            SetOptionalInterfaceOption(catalogMlfb, accessoryTypeGraph, accessoryGroups);
        }

        private void SetOptionalInterfaceOption(string catalogMlfb, IProductDefinitionGraph accessoryTypeGraph,
                                  IEnumerable<Group> accessoryGroups)
        {
            // When the interface is supported, the options keep whatever visibility and activity
            // they already had.
            if (SupportsOptionalInterfaceModule(catalogMlfb))
            {
                return;
            }

            DeactivateOptionalInterfaceOptions(accessoryTypeGraph, accessoryGroups);
        }

        private bool SupportsOptionalInterfaceModule(string catalogMlfb)
        {
            // The property value is converted with AsBool; a true result keeps the options, and a
            // false result leads to them being hidden.
            return _productService.GetArticlePropertyValue(catalogMlfb, "SupportsOptionalInterface").AsBool();
        }

        private void DeactivateOptionalInterfaceOptions(IProductDefinitionGraph accessoryTypeGraph,
                                          IEnumerable<Group> accessoryGroups)
        {
            // Only the first group is used; with no groups nothing is hidden, even when the
            // article lacks support.
            var accGroup = accessoryGroups.FirstOrDefault();
            if (null == accGroup)
            {
                return;
            }

            // Both flags are cleared on each option, so none of the three is shown or active by
            // default.
            var optionalInterfaceHeaderOption = GetOption(OptionalInterfaceHeader, accessoryTypeGraph, accGroup);
            optionalInterfaceHeaderOption.DefaultVisible = false;
            optionalInterfaceHeaderOption.DefaultActive = false;

            var optionalInterfaceOption = GetOption(OptionalInterfaceOption, accessoryTypeGraph, accGroup);
            optionalInterfaceOption.DefaultVisible = false;
            optionalInterfaceOption.DefaultActive = false;

            var optionalInterfaceSelectionOption = GetOption(OptionalInterfaceSelection, accessoryTypeGraph, accGroup);
            optionalInterfaceSelectionOption.DefaultVisible = false;
            optionalInterfaceSelectionOption.DefaultActive = false;
        }

        private static Option GetOption(string optionName, IProductDefinitionGraph accessoryTypeGraph, Group accGroup)
        {
            // Returns the first option in the group whose name matches, or null when none matches.
            return accessoryTypeGraph.GetOptionsFromGroup(accGroup).FirstOrDefault(option => option.Name == optionName);
        }

        /// <summary>
        /// Always true, so this filter never rules out the accessory type.
        /// </summary>
        public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// Returns the accessory list unchanged.
        /// </summary>
        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs,
                                                     Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            return accessoryMlfbs;
        }
    }
}
