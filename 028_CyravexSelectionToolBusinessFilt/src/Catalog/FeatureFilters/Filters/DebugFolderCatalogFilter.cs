/*
 * Hides the catalog folder with a fixed Id unless a feature flag is exactly in its enabled mode,
 * so any other mode hides it. An item is removed only when it is a folder and also carries that
 * Id; a non-folder item with the same Id stays.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Filters
{
    /// <summary>
    /// If feature <see cref="DebugFolderInCatalogFeature"/> is disabled, hides the "Debug"
    /// catalog folder from users.
    /// </summary>
    public class DebugFolderCatalogFilter : CatalogFeatureFilterBase
    {
        private const string DebugFolderId = "Debug";

        public DebugFolderCatalogFilter(Shared.FeatureFlag.IFeatureService featureService)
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
            // The comparison is against the enabled mode rather than the default mode, so the
            // folder is shown only on an exact match.
            if (this.FeatureService.GetMode(DebugFolderInCatalogFeature.Instance) != DebugFolderInCatalogFeature.EnabledMode)
            {
                // The query is deferred, and IsDebugFolder runs per item when the returned
                // sequence is enumerated.
                return catalogList.Where(x => !IsDebugFolder(x));
            }

            return catalogList;
        }

        private bool IsDebugFolder(CatalogItem catalogItem)
        {
            return catalogItem.IsFolder && catalogItem.Id == DebugFolderId;
        }
    }
}
