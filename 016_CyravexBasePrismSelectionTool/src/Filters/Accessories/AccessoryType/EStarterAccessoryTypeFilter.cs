/*
 * Restricts base unit accessories to the single infeed base unit, but only when the slot comes
 * after an interface module. Other slots keep the graph unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using Article = Cyravex.Business.ProductDefinition.Model.Article.Article;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class EStarterAccessoryTypeFilter : BaseUnitAccessoryTypeFilterBase
    {
        public EStarterAccessoryTypeFilter(IProductService productService, IGroupService groupService) : base(productService, groupService)
        {
        }

        public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot,
            ISolutionGraph solutionGraph)
        {
            if (!PositionAfterInterfaceModule(slot, solutionGraph))
            {
                return;
            }

            var accessoryGroupList = accessoryGroups.ToList();

            // After the base step, every base unit value is forced to a state that depends only on
            // whether its article is the infeed unit.
            SetOnlyBaseUnitWithInfeed(accessoryTypeGraph, accessoryGroupList);

            var option = GetBaseUnitOption(accessoryTypeGraph, accessoryGroupList);
            var optionValueEnumerable = accessoryTypeGraph.GetOptionValues(option).OfType<ArticleOptionValue>();
            // The values are copied into a list before their flags are changed.
            foreach (var optionValue in optionValueEnumerable.ToList())
            {
                var article = accessoryTypeGraph.GetArticle(optionValue);
                // A value with no resolvable article counts as not infeed, so it is hidden and
                // cleared.
                var isInfeedBaseUnit = IsInfeedBaseUnit(article);
                SetOptionValueState(optionValue, isInfeedBaseUnit);
            }
        }

        /// <summary>
        /// Returns true, if the <paramref name="article"/> is an infeed base unit.
        /// </summary>
        /// <param name="article"> The article.</param>
        private static bool IsInfeedBaseUnit(Article? article)
        {
            // Exact MLFB comparison. A null article gives null, which is not equal to the string,
            // so the result is false.
            return article?.Mlfb == "3RK1908-0AP00-0AP0";
        }

        /// <summary>
        /// All four flags get the same value: the infeed unit becomes visible, active and selected,
        /// and every other unit is hidden and deselected.
        /// </summary>
        private static void SetOptionValueState(ArticleOptionValue optionValue, bool isInfeedBaseUnit)
        {
            optionValue.DefaultActive = isInfeedBaseUnit;
            optionValue.DefaultVisible = isInfeedBaseUnit;
            optionValue.Selected = isInfeedBaseUnit;
            optionValue.UserSelected = isInfeedBaseUnit;
        }
    }
}
