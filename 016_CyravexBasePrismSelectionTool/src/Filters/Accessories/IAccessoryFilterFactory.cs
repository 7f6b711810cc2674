/*
 * Creates a calculator for each device type and a type filter for each accessory group id;
 * creating a filter also passes in the kin-plus, motion interpreter and memory card helpers.
 */
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
    public interface IAccessoryFilterFactory
    {
        IAccessoryCalculator GetAccessoriesCalculator(string deviceType, IProductService productService, IGroupService groupService);
        IAccessoryTypeFilter GetAccessoriesFilter(string accessoryGroupId, IProductService productService, IGroupService groupService, IKinPlusFilter kinPlusFilter, IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter); 
    }
}
