/*
 * Refines the inherited base-unit accessory filtering for devices whose type id is "ET200_SP_HA".
 * For those devices it runs the base filter, then the infeed step, then restricts the base-unit
 * option so that only the article with MLFB "6ES7193-6BP00-0DA0" stays enabled and is preselected.
 * MLFB mapping is also bypassed for that device type. Other device types get the base-class
 * behaviour unchanged. Selecting and disabling a value both set its default and user flags, then
 * pass the value to AccessoryTypeHelper.SelectArticleOptionValue.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class BaseUnit15Mm : BaseUnitAccessoryTypeFilterBase
    {
        public BaseUnit15Mm(IProductService productService, IGroupService groupService) 
            : base(productService, groupService)
        {
            
        }

        public override void FilterItems(
            IProductDefinitionGraph accessoryTypeGraph, 
            string catalogMlfb, 
            IEnumerable<Group> accessoryGroups, 
            Device device,
            Slot slot, 
            ISolutionGraph solutionGraph)
        {
            // The groups are materialized once, so the base filter and both helpers enumerate the
            // same list rather than re-running a possibly lazy sequence.
            var accessoryGroupsList = accessoryGroups.ToList();
            
            base.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroupsList, device, slot, solutionGraph);
            
            if (device.DeviceTypeId == "ET200_SP_HA")
            {
                SetOnlyBaseUnitWithInfeed(accessoryTypeGraph, accessoryGroupsList);
                // This runs after the infeed step, so its enabling and disabling are applied last.
                SetOnlyBaseUnitA0(accessoryTypeGraph, accessoryGroupsList);
            }
        }

        public override IEnumerable<string> MapAccessoryMlfbs(
            string catalogMlfb, 
            IEnumerable<string> accessoryMlfbs, 
            Device device, 
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            if (device.DeviceTypeId == "ET200_SP_HA")
            {
				// Returns the incoming MLFBs untouched, skipping the base-class mapping.
				return accessoryMlfbs;
            }

            return base.MapAccessoryMlfbs(catalogMlfb, accessoryMlfbs, device, slot, solutionGraph);
        }

        private static void SetOnlyBaseUnitA0(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var baseUnitOption = GetBaseUnitOption(accessoryTypeGraph, accessoryGroups);
            
            if (baseUnitOption == null)
            {
                // Without a base-unit option there is nothing to restrict.
                return;
            }
            
            var baseUnitsGroupedByIsA0 = GetBaseUnitsGroupedByIsA0(baseUnitOption, accessoryTypeGraph);

            // An ILookup yields an empty sequence for a missing key, so this loop simply does
            // nothing when every value matches the target MLFB.
            foreach (var optionValue in baseUnitsGroupedByIsA0[false])
            {
                DisableOptionValue(optionValue, baseUnitOption, accessoryTypeGraph);
            }
            
            // If several values match, only the first is selected; if none match, the method
            // returns with every other value already disabled.
            var optionValueA0 = baseUnitsGroupedByIsA0[true].FirstOrDefault();

            if (optionValueA0 == null)
            {
                return;
            }
            
            SelectOptionValue(optionValueA0, baseUnitOption, accessoryTypeGraph);
        }
        
        private static ILookup<bool, ArticleOptionValue> GetBaseUnitsGroupedByIsA0(
            ArticleOption baseUnitOption, IProductDefinitionGraph accessoryTypeGraph)
        {
            // Values whose article lookup returns null compare as false and so fall into the
            // disabled group.
            return accessoryTypeGraph.GetOptionValues(baseUnitOption)
                .OfType<ArticleOptionValue>()
                .ToList()
                .ToLookup(articleOptionValue
                    => "6ES7193-6BP00-0DA0" == accessoryTypeGraph.GetArticle(articleOptionValue)?.Mlfb);
        }
        
        private static void SelectOptionValue(
            ArticleOptionValue optionValue, 
            ArticleOption ofOption, 
            IProductDefinitionGraph inAccessoryTypeGraph)
        {
            optionValue.DefaultActive = true;
            optionValue.DefaultVisible = true;
            optionValue.UserSelected = true;

            // Passes 1 to the helper, where DisableOptionValue passes 0.
            AccessoryTypeHelper.SelectArticleOptionValue(
                inAccessoryTypeGraph, 
                ofOption, 
                optionValue, 
                1);
        }
        
        private static void DisableOptionValue(
            ArticleOptionValue optionValue, 
            ArticleOption ofOption, 
            IProductDefinitionGraph inAccessoryTypeGraph)
        {
            // Clearing all three flags hides the value by default and drops any earlier user
            // choice.
            optionValue.DefaultActive = false;
            optionValue.DefaultVisible = false;
            optionValue.UserSelected = false;

            AccessoryTypeHelper.SelectArticleOptionValue(
                inAccessoryTypeGraph, 
                ofOption, 
                optionValue, 
                0);
        }
    }
}
