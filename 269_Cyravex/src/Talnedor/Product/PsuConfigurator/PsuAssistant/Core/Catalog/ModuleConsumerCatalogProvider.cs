/*
 * Supplies the catalog settings for choosing modules that go with the selected power supply, and
 * filters that catalog through the BusinessFilter delegate. The filter reads the graph model when
 * it is enumerated. For a supply rated at 10 A or more that is not a SitopPsu8600 device,
 * everything except Siplus items passes. Otherwise folders are narrowed to the hedging type and
 * articles to the selectivity values the model offers.
 */
using Cyravex.Business.SelectionTool.Constants;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog
{
    internal class ModuleConsumerCatalogProvider : ICatalogProvider
    {
        private readonly Constants.SelectiveHedgingTypes _selectiveHedgingType;
        /// <summary>
        /// Serves both as the item to preselect and as the edit switch: a null or empty value gives
        /// EditModes.None, and any other value gives EditModes.CatalogItem.
        /// </summary>
        private readonly string _moduleOption;
        private readonly IProductService _productService;
        private readonly IGraph _model;

        public ModuleConsumerCatalogProvider(IProductService productService, IGraph model, Constants.SelectiveHedgingTypes selectiveHedgingType, string moduleOption)
        {
            _productService = productService;
            _model = model;
            _selectiveHedgingType = selectiveHedgingType;
            _moduleOption = moduleOption;
        }

        public CatalogMetaInfos CreateCatalogMetaInfos()
        {
            // The same catalog PowerSupplyCatalogProvider opens; FilterModuleCatalog narrows it to the hedging type.
            var PsuAssistantCatalog = _productService.GetCatalog("PsuAssistantCatalog");
            var editMode = CatalogConstants.EditModes.CatalogItem;

            if (string.IsNullOrEmpty(_moduleOption))
            {
                editMode = CatalogConstants.EditModes.None;
            }

            return new CatalogMetaInfos
            {
                NavigationBar = CatalogConstants.NavigationBars.BreadCrumb,
                Catalog = PsuAssistantCatalog,
                PreSelectItem = _moduleOption,
                BusinessFilter = FilterModuleCatalog,
                WithAccessories = false,
                AccessoriesGraphPathValues = null,
                EditMode = editMode
            };
        }

        /// <summary>
        /// Runs lazily through yield, so the model is read only when the catalog enumerates the
        /// result, and again on each fresh enumeration; the branch is chosen once per enumeration,
        /// before any item is examined.
        /// </summary>
        private IEnumerable<ICatalogItem> FilterModuleCatalog(IEnumerable<ICatalogItem> catalogItems)
        {
            if (ShouldReturnFullCatalog())
            {
                foreach (var catalogItem in catalogItems)
                {
                    if (!IsSiplus(catalogItem))
                    {
                        yield return catalogItem;
                    }
                }
            }
            else
            {
                // Fetched once before the loop; an article passes only if its Mlfb is among these
                // entries.
                var filterMlfbs = MlfbsToRemove();
                foreach (var catalogItem in catalogItems)
                {
                    // Only folders are tested against the hedging type, and a rejected folder is
                    // skipped without reaching the later checks.
                    if (catalogItem.CatalogItemType == "Folder" && ShouldExcludeFolder(catalogItem.Id, _selectiveHedgingType))
                    {
                        continue;
                    }

                    if (catalogItem.CatalogItemType != "Article")
                    {
                        yield return catalogItem;
                        continue;
                    }

                    // An empty list, which MlfbsToRemove returns for CnxExtensionModules, puts no
                    // limit on articles.
                    if (!filterMlfbs.Any())
                    {
                        yield return catalogItem;
                        continue;
                    }

                    if (filterMlfbs.Contains(catalogItem.Mlfb))
                    {
                        yield return catalogItem;
                    }
                }
            }
        }

        private List<string> MlfbsToRemove()
        {
            if(_selectiveHedgingType != Constants.SelectiveHedgingTypes.CnxExtensionModules)
            {
                return StructureHelper.GetSelectiviesFilterOption(_model).AvailableValues.ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// True for an article in the Siplus group, or for the folder whose Id is exactly SIPLUS.
        /// </summary>
        private bool IsSiplus(ICatalogItem catalogItem)
        {
            return _productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Siplus")
                   || (catalogItem.IsFolder && catalogItem.Id == "SIPLUS");
        }

        /// <summary>
        /// Example: a supply whose OutputCurrent is 20 A and whose device types lack SitopPsu8600
        /// gives true; at 5 A, or at 20 A with SitopPsu8600, it gives false and the filtered branch
        /// runs.
        /// </summary>
        private bool ShouldReturnFullCatalog()
        {
            var psuMlfb = StructureHelper.GetSelectedPowerSupply(_model);
            var is10ADevice = _productService.GetArticlePropertyValue(psuMlfb, "OutputCurrent") >= 10.As(Unit.Ampere);
            var isCNXDevice = _productService.GetDeviceTypeIdsForArticle(psuMlfb).Contains("SitopPsu8600");

            return is10ADevice && !isCNXDevice;
        }

        /// <summary>
        /// With SelectivityModules only the folder of that Id survives, and with
        /// CnxExtensionModules only SitopPSU8600ExtensionModules survives; any other type excludes
        /// no folder.
        /// </summary>
        private bool ShouldExcludeFolder(string folderId, Constants.SelectiveHedgingTypes selectiveHedgingType)
        {
            switch (selectiveHedgingType)
            {
                case Constants.SelectiveHedgingTypes.SelectivityModules:
                    return folderId != "SelectivityModules";
                case Constants.SelectiveHedgingTypes.CnxExtensionModules:
                    return folderId != "SitopPSU8600ExtensionModules";
                default:
                    return false;
            }
        }
    }
}
