/*
 * Catalog tree node for power supplies that builds its children lazily from the product service,
 * limited to the given set of available article identifiers. Below a device-type folder, the
 * standard articles are listed directly. The remaining articles are grouped under a synthetic
 * "SIPLUS" folder, which remembers its parent's device type so it can list them later. Article
 * nodes have no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups
{
    public class PowerSupplyCatalogItemViewModel : CatalogItemViewModelBase
    {
        public PowerSupplyCatalogItemViewModel(CatalogItem catalogItem,
            IEnumerable<string> availablePowerSupplies, IProductService productService,
            System.Globalization.CultureInfo culture) : base(catalogItem)
        {
            _availablePowerSupplies = availablePowerSupplies;
            _productService = productService;
            _culture = culture;
        }

        /// <summary>
        /// Takes the device type's articles that appear in _availablePowerSupplies and splits them
        /// into what MlfbFilterHelper.ExceptBaseOn returns and the rest. Example: for possible
        /// articles [A, B, C] where ExceptBaseOn gives [A, B], a type folder yields A, B and a
        /// SIPLUS folder, and that folder yields C. Each child gets the same availability list,
        /// service and culture.
        /// </summary>
        protected override IEnumerable<CatalogItemViewModelBase> GetChildren(CatalogItem parentCatalogItem)
        {
            if (parentCatalogItem.IsArticle)
                yield break;

            // For a normal folder _siplusDeviceTypeId is null and the folder's own Id is the
            // device type; the SIPLUS folder's Id is "SIPLUS", so it relies on the stored type
            // instead.
            var possibleArticles = _productService.GetArticlesForDeviceType(_siplusDeviceTypeId ?? parentCatalogItem.Id).Where(mlfb =>
                _availablePowerSupplies.Contains(mlfb)
                ).ToList();

            var standardArticles = MlfbFilterHelper.ExceptBaseOn(_productService, possibleArticles).ToList();
            var siplusArticles = possibleArticles.Except(standardArticles).ToList();

            if(parentCatalogItem.Id == "SIPLUS")
            {
                foreach (var mlfb in siplusArticles)
                {
                    var name = _productService.GetArticleText(mlfb, _culture);
                    var type = _productService.GetArticleType(mlfb);

                    var newItem = new CatalogItem(mlfb, name, type, "Article", parentCatalogItem)
                    {
                        IsEnabled = true
                    };

                    yield return new PowerSupplyCatalogItemViewModel(newItem, _availablePowerSupplies, _productService, _culture);
                }
            }
            else
            {
                foreach (var mlfb in standardArticles)
                {
                    var name = _productService.GetArticleText(mlfb, _culture);
                    var type = _productService.GetArticleType(mlfb);

                    var newItem = new CatalogItem(mlfb, name, type, "Article", parentCatalogItem)
                    {
                        IsEnabled = true
                    };

                    yield return new PowerSupplyCatalogItemViewModel(newItem, _availablePowerSupplies, _productService, _culture);
                }

                // The SIPLUS folder is left out when it would be empty.
                if (!siplusArticles.Any())
                    yield break;

                var siplusFolder = new CatalogItem("SIPLUS", "SIPLUS", null, "Folder", parentCatalogItem)
                {
                    IsEnabled = true
                };

                var siplusFolderViewModel = new PowerSupplyCatalogItemViewModel(siplusFolder, _availablePowerSupplies, _productService, _culture);
                // Passes the parent's device type down so the folder queries the same article list
                // as its parent.
                siplusFolderViewModel._siplusDeviceTypeId = parentCatalogItem.Id;
                yield return siplusFolderViewModel;
            }
        }

        private readonly System.Globalization.CultureInfo _culture;
        private readonly IEnumerable<string> _availablePowerSupplies;
        private readonly IProductService _productService;
        /// <summary>
        /// Set only on SIPLUS folder nodes; null on all others.
        /// </summary>
        private string _siplusDeviceTypeId;
    }
}
