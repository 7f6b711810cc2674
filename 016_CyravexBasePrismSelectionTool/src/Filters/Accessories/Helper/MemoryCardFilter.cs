/*
 * Pre-selects a memory card whose capacity suits the catalog article. The target size comes from
 * the article's PreferredMemoryCardSize property, or from an article it is based on. Each
 * selectable card value is paired with the Memory property of its linked article. The smallest
 * card that is not below the target is then written back through ProcessorValueHelper. If no
 * preferred size can be found, the option is left untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Article = Cyravex.Business.ProductDefinition.Model.Article.Article;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{
    internal class MemoryCardFilter : IMemoryCardFilter
    {
        private readonly IProductService _productService;

        public MemoryCardFilter(IProductService productService)
        {
            _productService = productService;
        }

        public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph, 
            string memoryCardOptionName)
        {
            // Reuses the sequence when it is already an array and materialises it otherwise.
            var groups = accessoryGroups as Group[] ?? accessoryGroups.ToArray();
                SetPreferredMemoryCardSize(accessoryTypeGraph, catalogMlfb, groups, memoryCardOptionName);
        }

        private void SetPreferredMemoryCardSize(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, 
            string memoryCardOptionName)
        {
            var preferredMemoryCardSize = GetPreferredMemoryCardSize(catalogMlfb);

            // With no preferred size anywhere in the BasedOnMlfb chain, nothing is pre-selected
            // and the option keeps its existing value.
            if (preferredMemoryCardSize.IsNull)
                return;
            
            var selector = GetArticleOption(accessoryTypeGraph, accessoryGroups, memoryCardOptionName);

            PreSelectOptionWithPreferredSize(accessoryTypeGraph, selector, preferredMemoryCardSize);
        }

        private ValueWithUnit GetPreferredMemoryCardSize(string catalogMlfb)
        {
            // The lookup walks a chain of articles. For example, if article A has no preferred
            // size but is based on B, and B has 8 MB, the result is 8 MB. The walk ends at the
            // first article that has neither property, and the result is then a null megabyte
            // value.
            var memorySize = _productService.GetPropertyValueById(catalogMlfb, "PreferredMemoryCardSize");

            if (!memorySize.IsNull)
                return memorySize;

            var basedOnMlfb = _productService.GetPropertyValueById(catalogMlfb, "BasedOnMlfb");

            if (!basedOnMlfb.IsNull)
                return GetPreferredMemoryCardSize(basedOnMlfb.AsString());

            return ValueWithUnit.CreateNull(Unit.MegaByte);
        }

        private ArticleOption GetArticleOption(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups,
            string memoryCardOptionName)
        {
            // Returns null when there are no groups. Otherwise it uses First, so a group without
            // an option of the given name throws InvalidOperationException.
            var accessoryGroup = accessoryGroups.FirstOrDefault();

            if (accessoryGroup is null)
                return null;

            return accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<ArticleOption>()
                                                .First(articleOption => articleOption.Name == memoryCardOptionName);
        }

        private void PreSelectOptionWithPreferredSize(IProductDefinitionGraph accessoryTypeGraph, ArticleOption selector, ValueWithUnit cpuPreferredMemoryCardSize)
        {
            // Picks the smallest card that still reaches the preferred size. Example: with cards
            // of 4, 12 and 24 MB and a preferred 8 MB, the 12 MB card is chosen. If no card is
            // large enough, the empty set falls back to a default pair, so key is null.
            var (key, _) = GetMemoryCardsMapping(accessoryTypeGraph, selector)
                .Where(kvp => kvp.Value >= cpuPreferredMemoryCardSize)
                .DefaultIfEmpty()
                .MinBy(kvp => kvp.Value);

            // The key chosen above is written into the graph for this selector. When no card was
            // large enough, it is null.
            ProcessorValueHelper.SetOptionValue(accessoryTypeGraph, selector, true, key);
        }

        /// <summary>
        /// Maps each selectable value to the Memory property of its article. Values with no linked
        /// article are skipped, so they can never be pre-selected.
        /// </summary>
        private IDictionary<OptionValue, ValueWithUnit> GetMemoryCardsMapping(IProductDefinitionGraph accessoryTypeGraph, ArticleOption selector)
        {
            var pairs = new Dictionary<OptionValue, ValueWithUnit>();

            foreach (var optionValue in accessoryTypeGraph.GetOptionValues(selector))
            {
                var article = ArticleForArticleOptionValue(optionValue);

                if (article is null)
                    continue;

                pairs[optionValue] = _productService.GetPropertyValueById(article.Mlfb, "Memory");
            }

            return pairs;
        }

        /// <summary>
        /// Follows the value's CountAssociation edges and takes the first target that is an
        /// Article, or null when there is none.
        /// </summary>
        private static Article ArticleForArticleOptionValue(OptionValue optionListValue) => optionListValue.Edges.OfType<CountAssociation>().Select(e => e.Target).OfType<Article>().FirstOrDefault();
    }
}
