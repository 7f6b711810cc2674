/*
 * Passes all option filtering to the injected memory-card filter for the option
 * "MicroMemoryCardArticles". It always reports that accessories exist and returns the accessory
 * list unchanged.
 */
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    class Et200ProProfinetImEm2(IProductService productService, IMemoryCardFilter memoryCardFilter) : IAccessoryTypeFilter
    {
        /// <summary>
        /// Option name handed to the shared memory-card filter so it knows which option to work on.
        /// </summary>
        const string memoryCardOptionName = "MicroMemoryCardArticles";
        /// <summary>
        /// Keeps the injected product service available to derived classes.
        /// </summary>
        protected IProductService ProductService { get; } = productService;

        public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            memoryCardFilter.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroups, device, slot, solutionGraph, memoryCardOptionName);
        }

        public bool HasAccessoriesType(string catalogMlfb, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// Returns the same sequence it was given, with no mapping.
        /// </summary>
        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            return accessoryMlfbs;
        }
    }
}
