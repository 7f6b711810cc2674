/*
 * Removes the "no front connector" choice from the S7-1500 front-connector option for catalog
 * numbers in the article group "OnlyFrontConnectorOption". The value is both deactivated and
 * hidden. HasAccessoriesType and MapAccessoryMlfbs pass everything through.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    public class Et200MpS71500Module(IProductService productService) : IAccessoryTypeFilter
    {
        private const string FrontConnectorModus = "S7_1500_FrontConnectorModus";
        private const string FrontConnectorValueNo = "S7_1500_FrontConnector_No";

        public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            // Membership is looked up through the injected product service; catalog numbers
            // outside the group leave the graph untouched.
            if (!productService.IsMemberOfArticleGroup(catalogMlfb, "OnlyFrontConnectorOption"))
            {
                return;
            }
            // Only the first accessory group is searched, with no name check.
            var group = accessoryGroups.FirstOrDefault();
            var option = accessoryTypeGraph.GetOptionsFromGroup(group).OfType<OptionList>().FirstOrDefault(a => a.Name == FrontConnectorModus);
            var optionValue = accessoryTypeGraph.GetOptionListValuesFromOption(option).FirstOrDefault(n => n.Name == FrontConnectorValueNo);
            // A missing "No" value ends the method without changes.
            if (optionValue == null)
            {
                return;
            }
            // Clearing both flags means the value is neither preselected nor shown.
            optionValue.DefaultActive = false;
            optionValue.DefaultVisible = false;
        }

        public bool HasAccessoriesType(string catalogMlfb, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            return true;
        }

        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            return accessoryMlfbs;
        }
    }
}
