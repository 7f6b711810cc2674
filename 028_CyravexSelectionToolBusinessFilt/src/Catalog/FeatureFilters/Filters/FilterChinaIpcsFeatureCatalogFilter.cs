/*
 * Hides the "RackIpc3000" entry from catalog lists while a feature flag is in its default mode.
 * Inside a folder (non-null parent) the entry is removed by Id. At top level (null parent) the
 * list must hold exactly one article, which is dropped when its device types come to just
 * "RackIpc3000". The enabled mode returns the list unfiltered, and any other mode throws.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    public class FilterChinaIpcsFeatureCatalogFilter : CatalogFeatureFilterBase
    {
        public FilterChinaIpcsFeatureCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            var mode = this.FeatureService.GetMode(FilterChinaIpcsFeature.Instance);

            if (mode == FilterChinaIpcsFeature.DefaultMode && parentCatalogItem != null)
            {
                return catalogList.Where(x => x.Id != "RackIpc3000");
            }

            // The list is materialized so the Single lookup and the returned result do not
            // enumerate the source twice.
            var list = catalogList.ToList();
            if (mode == FilterChinaIpcsFeature.DefaultMode
                && parentCatalogItem == null)
            {
                // If there is the RackIPC3000 article only, it must disappear.
                var article = list.Single(i => i.CatalogItemType == "Article");
                var deviceTypeIds = new List<string>();
                // When Mlfbs.Check returns false for the article's Mlfb, the current device's type
                // is used instead of a product lookup, so device must not be null in that case.
                if (!Mlfbs.Check(article.Mlfb))
                {
                    deviceTypeIds.Add(device.DeviceTypeId);
                }
                else
                {
                    deviceTypeIds = productService.GetDeviceTypeIdsForArticle(article.Mlfb).ToList();
                }

                // For example, types ["RackIpc3000"] remove the article, while ["RackIpc3000",
                // "X"] or an empty result keep it.
                if (deviceTypeIds.Count() == 1 && deviceTypeIds.First() == "RackIpc3000")
                {
                    return list.Where(i => i != article);
                }
            }
            else if (mode != FilterChinaIpcsFeature.EnabledMode)
            {
                throw new OutOfRangeException("The resolved FeatureMode is not implemented. " +
                                              $"Mode: {mode}");
            }

            return list;
        }
    }
}
