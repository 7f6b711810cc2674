/*
 * Supplies the settings for the power supply catalog, with no navigation bar and an optional
 * preselected article, and limits its articles to a caller-given list through FilterArticles.
 */
using Cyravex.Business.SelectionTool.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog
{
    internal class PowerSupplyCatalogProvider:ICatalogProvider
    {
        private const string PsuAssistantCatalogId = "PsuAssistant";
        private readonly IEnumerable<string> _allowedPowerSupplies;
        private readonly IProductService _productService;
        private readonly string _preSelectedArticleNumber;

        /// <summary>
        /// The allowed sequence is stored as given and read each time the filter runs.
        /// </summary>
        public PowerSupplyCatalogProvider(IProductService productService, string preSelectedArticleNumber, IEnumerable<string> allowedPowerSupplies)
        {
            _productService = productService;
            _preSelectedArticleNumber = preSelectedArticleNumber;
            _allowedPowerSupplies = allowedPowerSupplies;
        }

        public CatalogMetaInfos CreateCatalogMetaInfos()
        {
            var psuAssistantCatalog = _productService.GetCatalog(PsuAssistantCatalogId);

            return new CatalogMetaInfos
            {
                Catalog = psuAssistantCatalog,
                NavigationBar = CatalogConstants.NavigationBars.Non,
                BusinessFilter = FilterArticles,
                PreSelectItem = _preSelectedArticleNumber
            };
        }

        /// <summary>
        /// The SIPLUS folder is always dropped; other folders and grouping, filter or command items
        /// pass unchecked, and any remaining item must pass IsCatalogItemAllowed.
        /// </summary>
        private IEnumerable<ICatalogItem> FilterArticles(IEnumerable<ICatalogItem> catalogItems)
        {
            return catalogItems.Where(catalogItem => !(catalogItem.IsFolder && catalogItem.Id.Equals("SIPLUS"))
                                                     && (catalogItem.IsFolder || catalogItem.Item.IsGrouping || catalogItem.Item.IsFilter || catalogItem.Item.IsCommand || IsCatalogItemAllowed(catalogItem)));
        }

        private bool IsCatalogItemAllowed(ICatalogItem catalogItem)
        {
            // Requires an exact, case-sensitive match with an allowed article number, and rejects
            // Siplus group members even when they are listed; the allowed sequence is scanned anew
            // for each item.
            return _allowedPowerSupplies.Any(p => p.Equals(catalogItem.Mlfb)) && !IsSiplusArticle(catalogItem.Mlfb);
        }

        private bool IsSiplusArticle(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "Siplus");
        }
    }
}
