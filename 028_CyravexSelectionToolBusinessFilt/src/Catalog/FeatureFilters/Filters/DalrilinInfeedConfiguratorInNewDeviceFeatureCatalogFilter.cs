/*
 * Removes one catalog entry, matched by Id, from the offered list while a feature flag is in its
 * default mode, and returns the list unchanged in every other mode. GetFilterItems reads the mode
 * from the feature service handed to the base constructor. When filtering applies, it delegates to
 * a static helper that returns a deferred Where query instead of a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    /// <summary>
    /// Hides the Dalrilin infeed configurator (3RV29 infeed system) catalog entry
    /// while the in-device configurator feature is in its default mode.
    /// </summary>
    internal class DalrilinInfeedConfiguratorInNewDeviceFeatureCatalogFilter : CatalogFeatureFilterBase
    {
        private const string ConfiguratorDeviceType = "InfeedSystem3RV29";

        public DalrilinInfeedConfiguratorInNewDeviceFeatureCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            // Any mode other than the default, not only an enabled one, keeps the entry visible.
            if (this.FeatureService.GetMode(DalrilinInfeedConfiguratorInNewDeviceFeature.Instance) != DalrilinInfeedConfiguratorInNewDeviceFeature.DefaultMode)
            {
                return catalogList;
            }

            return RemoveDalrilinInfeedConfigurator(catalogList);
        }

        private static IEnumerable<CatalogItem> RemoveDalrilinInfeedConfigurator(IEnumerable<CatalogItem> catalogList)
        {
            // The Id comparison runs only when the caller enumerates the result. Every item whose
            // Id differs from the constant passes through.
            return catalogList.Where(catalogItem => catalogItem.Id != ConfiguratorDeviceType);
        }
    }
}
