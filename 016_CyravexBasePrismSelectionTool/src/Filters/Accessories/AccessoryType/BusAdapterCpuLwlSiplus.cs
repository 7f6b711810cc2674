/*
 * Narrows the accessory options that the base CPU filtering produced, working only on the first
 * accessory group. It hides all three ProfiNet article options and then re-shows the one matching
 * the catalog number's prefix. For two exact catalog numbers it also hides the bus adapter header
 * and deactivates and hides the non-empty bus adapter choice. Kin-plus motion control setup runs
 * last.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    /// <summary>
    /// Reuses the services and filtering of MemoryCardCpu, then adjusts visibility of its own
    /// options by name.
    /// </summary>
    internal class BusAdapterCpuLwlSiplus : MemoryCardCpu
    {
        /// <summary>
        /// Option names matched exactly against element Name values in the first accessory group.
        /// </summary>
        private const string BusAdapterOption = "BusAdapterOption";
        private const string BusAdapterHeader = "BusAdapterHeader";
        private const string BusAdapterOptionNoEmpty = "BusAdapterOption_NoEmpty";
        private const string SimaticProfiNetArticles = "ProfiNetArticles";
        private const string ProfiNetArticlesFor6Ag1 = "ProfiNetArticlesFor6AG1";
        private const string ProfiNetArticlesFor6Ag2 = "ProfiNetArticlesFor6AG2";
        private const string ArticleStartsWith6Ag1 = "6AG1";
        private const string ArticleStartsWith6Ag2 = "6AG2";


        public BusAdapterCpuLwlSiplus(IProductService productService, IKinPlusFilter kinPlusFilter, IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter) : base(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter)
        {
        }


        public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // Materialized once so base filtering and the later lookups all see the same group
            // list.
            var accessoryGroupList = accessoryGroups.ToList();
            base.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroupList, device, slot, solutionGraph);
            // With no groups the method returns right after base filtering, so the kin-plus step
            // is also skipped.
            var accessoryGroup = accessoryGroupList.FirstOrDefault();
            if (accessoryGroup == null)
            {
                return;
            }
            var accessoryOptions = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).ToList();

            ProductService.IsMemberOfArticleGroup(catalogMlfb, "Siplus");

            // Together with the two hides below, this clears all three ProfiNet options first.
            // SetArticleDependentBuVisibility must run afterwards, or its show would be
            // overwritten by these hides.
            SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == SimaticProfiNetArticles), false);

            if (IsCpuWithoutBusAdapter(catalogMlfb))
            {
                SetBusAdapterOption(accessoryTypeGraph, accessoryGroupList);
            }
            // The cast yields null for an option of another type, which the helper ignores, so
            // such an option keeps its visibility.
            SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag1) as ArticleOption, false);
            SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag2) as ArticleOption, false);

            SetArticleDependentBuVisibility(catalogMlfb, accessoryOptions);

            KinPlusFilter.SetMotionControlKinPlus(accessoryTypeGraph, device, catalogMlfb, accessoryGroupList);
        }


        /// <summary>
        /// A missing option, passed as null, is silently skipped.
        /// </summary>
        private static void SetArticleOptionVisibility(ProductDefinitionElement option, bool visible)
        {
            if (option != null)
                option.DefaultVisible = visible;
        }


        /// <summary>
        /// Shows exactly one ProfiNet option by prefix. For example, "6AG1512-1DK01-7AB0" starts
        /// with "6AG1" and shows ProfiNetArticlesFor6AG1. A number starting with neither prefix
        /// falls through to the plain ProfiNetArticles option.
        /// </summary>
        protected override void SetArticleDependentBuVisibility(string catalogMlfb, List<Option> accessoryOptions)
        {
            if (catalogMlfb.StartsWith(ArticleStartsWith6Ag1))
                SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag1), true);
            else if (catalogMlfb.StartsWith(ArticleStartsWith6Ag2))
                SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag2), true);
            else
                SetArticleOptionVisibility(accessoryOptions.FirstOrDefault(p => p.Name == SimaticProfiNetArticles), true);
        }


        /// <summary>
        /// Exact, case-sensitive comparison against two full catalog numbers; any other string,
        /// including prefix matches, returns false.
        /// </summary>
        private static bool IsCpuWithoutBusAdapter(string catalogMlfb)
        {
            return catalogMlfb == "6AG1512-1DK01-7AB0" || catalogMlfb == "6AG2512-1DK01-4AB0";
        }


        /// <summary>
        /// Hides the bus adapter header. If the BusAdapterOption list has a value named
        /// BusAdapterOption_NoEmpty, that value is cleared from default activation and hidden;
        /// without it only the header changes.
        /// </summary>
        private static void SetBusAdapterOption(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var accessoryGroupList = accessoryGroups.ToList();
            var header = GetBusAdapterHeader(accessoryTypeGraph, accessoryGroupList);
            var busAdapter = GetBusAdapterOptionListValue(accessoryTypeGraph, accessoryGroupList)
                .FirstOrDefault(item => item.Name == BusAdapterOptionNoEmpty);

            header.DefaultVisible = false;
            if (busAdapter == null)
            {
                return;
            }
            busAdapter.DefaultActive = false;
            busAdapter.DefaultVisible = false;
        }


        /// <summary>
        /// Returns the first HeaderOption named BusAdapterHeader in the first group, or null when
        /// there is no group or no such header.
        /// </summary>
        private static HeaderOption GetBusAdapterHeader(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var accessoryGroup = accessoryGroups.FirstOrDefault();
            if (null == accessoryGroup) {  return null;  }
           
            var header = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<HeaderOption>().FirstOrDefault(articleOption => articleOption.Name == BusAdapterHeader);
            return header;
        }


        /// <summary>
        /// Finds the OptionList named BusAdapterOption in the first group and asks the graph for
        /// its values; returns null when there is no group.
        /// </summary>
        private static IEnumerable<OptionListValue> GetBusAdapterOptionListValue(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var accessoryGroup = accessoryGroups.FirstOrDefault();
            if (null == accessoryGroup) { return null; }
            var busAdapter = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<OptionList>().FirstOrDefault(articleOption => articleOption.Name == BusAdapterOption);
            return accessoryTypeGraph.GetOptionListValuesFromOption(busAdapter);
        }
    }
}
