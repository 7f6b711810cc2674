/*
 * Adjusts open controller accessory filtering for Siplus catalog articles by letting the base
 * class filter first and then changing options in the first accessory group. For Siplus articles
 * it hides the "ProfiNetArticles" option by default. It also hides the 6AG1 variant option,
 * filters that option by the device temperature, and then applies article-dependent BU visibility.
 * Catalog articles in the restricted list also lose the LC bus adapter: FilterItems hides and
 * deselects it in the graph, and MapAccessoryMlfbs swaps its article number for a replacement.
 * Both paths read the same restricted list.
 */
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class SiplusOpenControllerEt200Sp : OpenControllerEt200Sp
    {
        private const string LcBusAdapterForRestriction = "6AG1193-6AG00-2AA0";
        private const string SimaticProfiNetArticles = "ProfiNetArticles";
        private const string ProfiNetArticlesFor6Ag1 = "ProfiNetArticlesFor6AG1";

        /// <summary>
        /// Matched exactly through Contains, so a catalog number with different casing or spacing
        /// is not treated as restricted.
        /// </summary>
        private readonly IReadOnlyList<string> _restrictedOpenControllerMlfbs = new List<string>
            {"6AG1677-2AA31-4EB0"};

        public SiplusOpenControllerEt200Sp(IProductService productService,
            Filters.Accessories.Helper.IKinPlusFilter kinPlusFilter,
            Filters.Accessories.Helper.IMotionInterpreterFilter motionInterpreterFilter,
            Filters.Accessories.Helper.IMemoryCardFilter memoryCardFilter) : base(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter)
        {
        }

        public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
            IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // Materialized once so that the base call and the FirstOrDefault below enumerate the
            // same groups without re-running a lazy sequence.
            var groups = accessoryGroups.ToList();

            base.FilterItems(accessoryTypeGraph, catalogMlfb, groups, device, slot, solutionGraph);

            // Only the first group receives the option changes. With no groups, nothing is done
            // beyond the base filtering.
            var openControllerReceiverGroup = groups.FirstOrDefault();
            if (openControllerReceiverGroup == null)
                return;

            var accessoryOptions = accessoryTypeGraph.GetOptionsFromGroup(openControllerReceiverGroup).ToList();

            // Non-Siplus catalog articles keep the base result unchanged, and the LC bus handling
            // below is skipped for them.
            if (!ProductService.IsMemberOfArticleGroup(catalogMlfb, "Siplus"))
                return;

            var onlyIesOption = accessoryOptions.FirstOrDefault(p => p.Name == SimaticProfiNetArticles);
            if (onlyIesOption != null)
                onlyIesOption.DefaultVisible = false;

            // The "as" cast yields null when the option exists but is not an ArticleOption, which
            // skips both steps below.
            var onlyIesForAg1ArticlesOption = accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag1) as ArticleOption;

            if (onlyIesForAg1ArticlesOption is not null)
            {
                onlyIesForAg1ArticlesOption.DefaultVisible = false;
                AccessoryTypeHelper.FilterSiplusAccessoryByTemperature(accessoryTypeGraph, ProductService, device, onlyIesForAg1ArticlesOption);
            }

            SetArticleDependentBuVisibility(catalogMlfb, accessoryOptions);

            HideLcBusAdapterOnRestrictedArticles(accessoryTypeGraph, catalogMlfb, accessoryOptions, _restrictedOpenControllerMlfbs);
        }

        private static void HideLcBusAdapterOnRestrictedArticles(
            IProductDefinitionGraph accessoryTypeGraph,
            string catalogMlfb,
            IEnumerable<Option> accessoryOptions,
            IEnumerable<string> restrictedArticlesMlfbs)
        {
            if (!restrictedArticlesMlfbs.Contains(catalogMlfb))
                return;

            var onlyIesForAg1ArticlesOption =
                accessoryOptions.OfType<ArticleOption>().FirstOrDefault(option => option.Name == ProfiNetArticlesFor6Ag1);

            if (onlyIesForAg1ArticlesOption == null)
                return;

            // Each ordered entry pairs an article (Item1, holding the Mlfb) with its option
            // (Item2), and the first entry with a matching Mlfb wins.
            var lcBusOption = accessoryTypeGraph.GetOrderedArticles(onlyIesForAg1ArticlesOption)
                .FirstOrDefault(a => a.Item1.Mlfb == LcBusAdapterForRestriction)?.Item2;

            if (lcBusOption == null)
                return;

            // Clearing all three flags leaves the adapter hidden, unselected and inactive, so an
            // earlier user selection does not survive.
            lcBusOption.DefaultVisible = false;
            lcBusOption.UserSelected = false;
            lcBusOption.DefaultActive = false;
        }

        public override IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // The base mapping runs first, and unrestricted catalog articles get its result back
            // as is.
            var mappedMlfbs = base.MapAccessoryMlfbs(catalogMlfb, accessoryMlfbs, device, slot, solutionGraph);

            if (!_restrictedOpenControllerMlfbs.Contains(catalogMlfb))
                return mappedMlfbs;


            var filteredMlfbs = mappedMlfbs.ToList();

            if (!filteredMlfbs.Contains(LcBusAdapterForRestriction))
                return filteredMlfbs;

            // Remove drops only the first occurrence, and the replacement is appended at the end.
            // For example, [X, LcBus, Y] becomes [X, Y, replacement].
            filteredMlfbs.Remove(LcBusAdapterForRestriction);
            filteredMlfbs.Add("6AG1193-6AF00-7AA0");
            return filteredMlfbs;
        }
    }
}
