/*
 * Presents a device family as a sub-catalog rooted at a "Family" item whose text is the family's
 * localized name. Items that hold their own children supply them directly. Otherwise the base
 * SubCatalog lists the children and CatalogHelper.ChildrenForSubRoot adjusts them with the plugin
 * repository. Any child whose Id is "Library" is then replaced by a LibraryRootCatalogItem built
 * from the library service.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.CatalogInfos;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal class FamilyCatalog : SubCatalog
    {
        private readonly CultureInfo _culture;
        private readonly IPluginRepository _pluginRepository;
        private readonly ILibraryService _libraryService;
        private readonly IProductService _productService;

        public FamilyCatalog(IProductService productService, ILibraryService libraryService, CultureInfo culture, string catalogId, IPluginRepository pluginRepository)
            : base(GetFamilyRootItem(catalogId, productService, culture), productService, culture, catalogId)
        {
            _productService = productService;
            _libraryService = libraryService;
            _culture = culture;
            _pluginRepository = pluginRepository;
        }

        public override IEnumerable<ICatalogItem> GetChildren(ISolutionGraph solutionGraph, Device device, Slot slot, ICatalogItem item)
        {
            // The replacement is lazy through yield, so LibraryRootCatalogItem instances are
            // created again each time the result is enumerated.
            return ReplaceLibraryPlaceholder(GetChildrenInternal(solutionGraph, device, slot, item));
        }

        private IEnumerable<ICatalogItem> GetChildrenInternal(ISolutionGraph solutionGraph, Device device, Slot slot, ICatalogItem item)
        {
            if (HasDirectChildren(item))
            {
                // These item types list their own children, so the base catalog lookup and the
                // plugin adjustment are skipped for them.
                return item.GetChildren().ToList();
            }

            var catalogItems = base.GetChildren(solutionGraph, device, slot, item).ToList();
            return CatalogHelper.ChildrenForSubRoot(item, catalogItems, _pluginRepository);
        }

        private IEnumerable<ICatalogItem> ReplaceLibraryPlaceholder(IEnumerable<ICatalogItem> catalogItems)
        {
            foreach (var catalogItem in catalogItems)
            {
                // The replacement keeps the placeholder's Position and parent, so it shows up in
                // the same place in the tree.
                if (catalogItem.Id == @"Library")
                {
                    yield return new LibraryRootCatalogItem(_productService, _libraryService, _culture, catalogItem.Position, catalogItem.ParentCatalogItem);
                }
                else
                {
                    yield return catalogItem;
                }
            }
        }

        private static CatalogItem GetFamilyRootItem(string source, IProductService productService, CultureInfo cultureInfo)
        {
            // The catalog id is passed as the text id, so the root's label is the localized text
            // of that id.
            var familyName = productService.GetIdText(source, cultureInfo);
            return new CatalogItem(@"Family", familyName, null, @"DeviceFamilies", null, true)
            {
                Source = @"Family",
                Position = @"0"
            };
        }

        /// <summary>
        /// Checks whether the item is one of the five types whose GetChildren is used as they are.
        /// </summary>
        private static bool HasDirectChildren(ICatalogItem item)
        {
            return item is LibraryRootCatalogItem
                || item is ProjectCatalogItem || item is DeviceCatalogItem
                || item is PluginCatalogItem || item is CatalogInfoItem;
        }
    }
}
