/*
 * Strips motor starter related entries from catalog lists for devices of type "ET200_SP_HA" unless
 * a feature flag is in its enabled mode. Other devices, a null device and the enabled mode all get
 * the list unchanged. An item is removed when any of five predicates matches. They cover the motor
 * starter folder, the reserve module folder, the motor starter and base unit article groups, and a
 * fixed set of article numbers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    public class SpHaMotorstarterFeatureFilter : CatalogFeatureFilterBase
    {
        public SpHaMotorstarterFeatureFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            // With a null device the null-conditional gives a null type, which differs from the
            // constant, so the list is returned unfiltered without reading the feature mode.
            if (device?.DeviceTypeId != "ET200_SP_HA"
                || this.FeatureService.GetMode(SpHaMotorstarterFeature.Instance) == SpHaMotorstarterFeature.EnabledMode)
            {
                return catalogList;
            }

            // An item stays only when all five checks are false. The two group checks call the
            // product service for each item when the result is enumerated.
            return catalogList.Where(catalogItem => !IsMotorstarterFolder(catalogItem) 
                                                    && !IsMotorStarter(catalogItem, productService)
                                                    && !IsMotorstarterAccessory(catalogItem, productService) 
                                                    && !IsBuCoverFolder(catalogItem)
                                                    && !IsMsFeatureArticle(catalogItem));
        }

        private bool IsMotorStarter(CatalogItem catalogItem, IProductService productService)
        {
            return productService.IsMemberOfArticleGroup(catalogItem.Id, "MotorStarter");
        }

        /// <summary>
        /// Only articles are matched, so a folder carrying one of these Ids is kept.
        /// </summary>
        private static bool IsMsFeatureArticle(CatalogItem catalogItem)
        {
            if (!catalogItem.IsArticle)
            {
                return false;
            }

            return catalogItem.Id == "3RK1908-1AA00-0BP0"
                   || catalogItem.Id == "3RW4928-8VB00"
                   || catalogItem.Id == "3RK1908-1CA00-0BP0"
                   || catalogItem.Id == "3RK1908-1DA00-2BP0"
                   || catalogItem.Id == "3RK1908-1EA00-1BP0";
        }

        private static bool IsBuCoverFolder(CatalogItem catalogItem)
        {
            return catalogItem.IsFolder && catalogItem.Id == "Reservemodul";
        }

        /// <summary>
        /// Unlike IsMotorStarter, which looks up the item's Id, this looks up the item's Mlfb in
        /// the base unit group.
        /// </summary>
        private static bool IsMotorstarterAccessory(ICatalogItem catalogItem, IProductService productService)
        {
            return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "MotorStarterBaseUnit");
        }

        private static bool IsMotorstarterFolder(CatalogItem catalogItem)
        {
            return catalogItem.IsFolder && catalogItem.Id == "MotorStarter";
        }
    }
}
