/*
 * Filters the children of the power supplies catalog folder according to a feature flag, and
 * leaves lists under any other parent untouched. Inside that folder exactly one of two entries is
 * hidden. The command entry goes when the feature is not in its default mode, and the device type
 * entry goes when it is. Both removals are deferred Where queries over the incoming list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    /// <summary>
    /// Within the power supplies catalog folder, hides the DC-UPS command when the PSU
    /// assistant in-device feature is not in its default mode, and the sitop system entry otherwise.
    /// </summary>
    internal class DcUpsAssistantInNewDeviceFeatureCatalogFilter : CatalogFeatureFilterBase
    {
        private const string DcUpsCommand = "DcUsvCloud";
        private const string DcUpsDeviceType = "SitopSystem";
        private const string FamilyCatalog = "PowerSupplies";

        public DcUpsAssistantInNewDeviceFeatureCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            // Because of the null-conditional, a null parent compares unequal to the folder Id, so
            // a call without a parent, such as for the top level, returns the list as is.
            if (parentCatalogItem?.Id != FamilyCatalog)
            {
                return catalogList;
            }

            if (this.FeatureService.GetMode(PsuAssistantInNewDeviceFeature.Instance) != PsuAssistantInNewDeviceFeature.DefaultMode)
            {
                return RemoveCommand(catalogList);
            }

            // In default mode the command entry stays and only the device type entry is removed.
            return RemoveDcUpsAssistant(catalogList);
        }

        private IEnumerable<CatalogItem> RemoveCommand(IEnumerable<CatalogItem> catalogList)
        {
            return catalogList.Where(catalogItem => catalogItem.Id != DcUpsCommand);
        }

        private static IEnumerable<CatalogItem> RemoveDcUpsAssistant(IEnumerable<CatalogItem> catalogList)
        {
            return catalogList.Where(catalogItem => catalogItem.Id != DcUpsDeviceType);
        }
    }
}
