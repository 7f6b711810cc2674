/*
 * Hides items that the product service reports as members of the "OnlyWhenLoggedIn" article group
 * while a feature flag is in its default mode. The enabled mode shows every item. Any other mode
 * throws OutOfRangeException, so a new mode must be handled here explicitly.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    public class LoggedInFilterFeatureCatalogFilter : CatalogFeatureFilterBase
    {
        private const string OnlyWhenLoggedIn = "OnlyWhenLoggedIn";

        public LoggedInFilterFeatureCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
            : base(featureService)
        {
        }

        public override IEnumerable<CatalogItem> GetFilterItems(
            Slot slot,
            Device device,
            ISolutionGraph solutionGraph,
            CatalogItem parentCatalogItem,
            IEnumerable<CatalogItem> catalogList,
            IProductService productService)
        {
            var mode = this.FeatureService.GetMode(LoggedInFilterFeature.Instance);
            if (mode == LoggedInFilterFeature.DefaultMode)
            {
                // The group check runs per item by Id, using the productService passed into this
                // call, and only when the result is enumerated.
                return catalogList.Where(x => !productService.IsMemberOfArticleGroup(x.Id, OnlyWhenLoggedIn));
            }
            else if (mode != LoggedInFilterFeature.EnabledMode)
            {
                throw new OutOfRangeException("The resolved FeatureMode is not implemented. " +
                                                             $"Mode: {mode}");
            }

            return catalogList;
        }
    }
}
