/*
 * Narrows the accessory choices offered for a CPU by adjusting the option graph of its accessory
 * type. FilterItems first applies the base filtering, then works only on the first accessory
 * group. For articles in the "Siplus" article group it hides PROFINET article options and applies
 * the bus adapter rules, which depend on fixed catalog MLFB lists. MapAccessoryMlfbs is a separate
 * step that swaps one bus adapter MLFB for another in the ordered accessories of the two
 * restricted CPUs, matching the value hidden in the graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class CpuSiplus : MemoryCardCpu
    {
        #region Private Properties

        /// <summary>
        /// CPUs on which the LC bus adapter is hidden in the graph and replaced during MLFB
        /// mapping.
        /// </summary>
        private static readonly List<string> RestrictedCpuMlfbs = new(2)
        {
            "6AG1510-1DJ01-2AB0",
            "6AG1510-1SJ01-2AB0"
        };

        private const string LcBusAdapter = "6AG1193-6AG00-2AA0";
        private const string BusAdapterOption = "BusAdapterOption";
        private const string BusAdapterHeader = "BusAdapterHeader";
        private const string BusAdapterOptionNoEmpty = "BusAdapterOption_NoEmpty";
        private const string SimaticProfiNetArticles = "ProfiNetArticles";
        private const string ProfiNetArticlesFor6Ag1 = "ProfiNetArticlesFor6AG1";

        #endregion Private Properties

        #region Ctor

        public CpuSiplus(IProductService productService, IKinPlusFilter kinPlusFilter, IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter) : base(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter)
        {
        }

        #endregion Ctor

        #region Public Methods

        /// <inheritdoc />
        public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot,
            ISolutionGraph solutionGraph)
        {
            // Materialized once so the same list goes to the base filter and the later lookups
            // without enumerating the input again.
            var groups = accessoryGroups.ToList();
            base.FilterItems(accessoryTypeGraph, catalogMlfb, groups, device, slot, solutionGraph);

            // Only the first group is searched for options; with no groups the method ends after
            // the base filter.
            var productionInformationAndSiplus = groups.FirstOrDefault();
            if (productionInformationAndSiplus == null)
            {
                return;
            }

            var options = accessoryTypeGraph.GetOptionsFromGroup(productionInformationAndSiplus).ToList();
            // Runs for every catalog MLFB, before the Siplus membership check below.
            HideBusAdapter2XM12(accessoryTypeGraph, catalogMlfb, options);

            // Articles outside the "Siplus" article group keep every option state set so far.
            if (!ProductService.IsMemberOfArticleGroup(catalogMlfb, "Siplus"))
            {
                return;
            }

            //No ProfiNet
            var simaticNetArticlesOption = options.FirstOrDefault(p => p.Name == SimaticProfiNetArticles);
            if (simaticNetArticlesOption != null)
            {
                simaticNetArticlesOption.DefaultVisible = false;
            }

            //No ProfiNet for 6AG1510-1
            if (options.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag1) is ArticleOption profiNetArticlesFor6Ag1)
            {
                // The option is hidden by default, and its values are then passed to the
                // temperature-based filter helper.
                profiNetArticlesFor6Ag1.DefaultVisible = false;
                AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(accessoryTypeGraph, ProductService, device, profiNetArticlesFor6Ag1);
            }

            //No LC BusAdapter on CPU 1500S without LC Interface (MSG4C-20975) and no BusAdapter on next generation
            if (IsCpuWithoutBusAdapter(catalogMlfb))
            {
                HideBusAdapterOption(accessoryTypeGraph, groups);
            }
            else
            {
                SetArticleDependentBuVisibility(catalogMlfb, options);
            }

            // Restricted CPUs get both the hidden LC adapter value and the motion control setting
            // from the kinematics filter.
            if (RestrictedCpuMlfbs.Contains(catalogMlfb))
            {
                HideLcBusAdapterOnRestrictedCpus(accessoryTypeGraph, productionInformationAndSiplus);
                KinPlusFilter.SetMotionControlKinPlus(accessoryTypeGraph, device, catalogMlfb, groups);
            }
        }

        /// <summary>
        /// Finds the LC bus adapter value under the ProfiNetArticlesFor6AG1 option and makes it
        /// hidden, inactive and not user-selected. If either the option or the value is missing,
        /// the method returns without change.
        /// </summary>
        private static void HideLcBusAdapterOnRestrictedCpus(IProductDefinitionGraph accessoryTypeGraph, Group group)
        {
            var option = accessoryTypeGraph.GetOptionsFromGroup(group).OfType<ArticleOption>().FirstOrDefault(ol => ol.Name == ProfiNetArticlesFor6Ag1);
            if (option == null)
            {
                return;
            }

            // Each ordered entry pairs an article (Item1) with its option value (Item2). Only the
            // value of the first article whose MLFB matches is used.
            var optionValue = accessoryTypeGraph.GetOrderedArticles(option).FirstOrDefault(entry => entry.Item1.Mlfb == LcBusAdapter)?.Item2;
            if (optionValue == null)
            {
                return;
            }

            optionValue.DefaultVisible = false;
            optionValue.UserSelected = false;
            optionValue.DefaultActive = false;
        }

        /// <summary>
        /// For example, base output [A, LcBusAdapter] for a restricted CPU becomes [A,
        /// "6AG1193-6AF00-7AA0"]. The replacement is appended, so its position can change. Other
        /// CPUs, or lists without the LC adapter, are returned as the base produced them.
        /// </summary>
        public override IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            var res = base.MapAccessoryMlfbs(catalogMlfb, accessoryMlfbs, device, slot, solutionGraph).ToList();
            if (!RestrictedCpuMlfbs.Contains(catalogMlfb) || !res.Contains(LcBusAdapter))
            {
                return res;
            }

            // List.Remove drops only the first occurrence.
            res.Remove(LcBusAdapter);
            res.Add("6AG1193-6AF00-7AA0");

            return res;
        }

        private static bool IsCpuWithoutBusAdapter(string catalogMlfb)
        {
            // Exact, case-sensitive match against fixed MLFBs. A null catalog MLFB yields false.
            return catalogMlfb is
                "6AG2510-1DJ01-4AB0" or
                "6AG1677-2DB42-2GB0" or
                "6AG1677-2SB42-2GB0" or
                "6AG2677-2SB42-2GB0" or
                "6AG2677-2DB42-2GB0";
        }

        /// <summary>
        /// Expects the first group to hold both the bus adapter header and its option list. The
        /// null-forgiving operators do not check for them. Only the header and the "_NoEmpty" value
        /// are hidden.
        /// </summary>
        private static void HideBusAdapterOption(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var groups = accessoryGroups.ToList();
            var header = GetBusAdapterHeader(accessoryTypeGraph, groups);
            var value = GetBusAdapterOptionListValue(accessoryTypeGraph, groups)!
                .FirstOrDefault(item => item.Name == BusAdapterOptionNoEmpty);

            header!.DefaultVisible = false;

            if (value == null)
            {
                return;
            }

            value.DefaultActive = false;
            value.DefaultVisible = false;
        }

        /// <summary>
        /// Returns null when there are no groups or the first group has no header of that name.
        /// </summary>
        private static HeaderOption? GetBusAdapterHeader(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var firstAccessoryGroup = accessoryGroups.FirstOrDefault();
            if (null == firstAccessoryGroup)
            {
                return null;
            }

            var infoAndSiplus = accessoryTypeGraph.GetOptionsFromGroup(firstAccessoryGroup);
            return infoAndSiplus.OfType<HeaderOption>().FirstOrDefault(articleOption => articleOption.Name == BusAdapterHeader);
        }

        /// <summary>
        /// Returns null only when there are no groups. Otherwise the values of the first option
        /// list with the matching name are returned from the graph.
        /// </summary>
        private static IEnumerable<OptionListValue>? GetBusAdapterOptionListValue(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            var accessoryGroupList = accessoryGroups.ToList();
            var firstAccessoryGroup = accessoryGroupList.FirstOrDefault();
            if (null == firstAccessoryGroup)
            {
                return null;
            }

            var infoAndSiplus = accessoryTypeGraph.GetOptionsFromGroup(firstAccessoryGroup);
            var busAdaterOption = infoAndSiplus.OfType<OptionList>().FirstOrDefault(articleOption => articleOption.Name == BusAdapterOption);
            return accessoryTypeGraph.GetOptionListValuesFromOption(busAdaterOption);
        }

        #endregion Public Methods
    }
}
