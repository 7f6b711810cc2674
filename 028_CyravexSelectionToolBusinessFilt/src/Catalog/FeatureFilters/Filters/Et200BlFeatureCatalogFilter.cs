/*
 * Drops the catalog entry with Id "ET200_BL" while a feature flag is in its default mode, and
 * otherwise returns the list unchanged. The parent, slot, device and product service arguments are
 * not consulted, so the entry is removed wherever it appears.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    /// <summary>
    /// If feature <see cref="Et200BlFeature"/> is in its default mode
    /// removes the "ET200_BL" device type in catalog as option.
    /// </summary>
    internal class Et200BlFeatureCatalogFilter : CatalogFeatureFilterBase
    {
        public Et200BlFeatureCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            // Any non-default mode, not only an enabled one, keeps the entry visible.
            if (this.FeatureService.GetMode(Et200BlFeature.Instance) != Et200BlFeature.DefaultMode)
            {
                return catalogList;
            }

            // This is a deferred query, so no copy of the list is made here.
            return catalogList.Where(x => x.Id != "ET200_BL");
        }
    }
}
