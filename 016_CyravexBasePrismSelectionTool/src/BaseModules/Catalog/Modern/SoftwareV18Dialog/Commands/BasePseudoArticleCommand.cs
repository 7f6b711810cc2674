/*
 * Catalog command that shows a modal pseudo-article popup for a catalog item. The device id given
 * at construction becomes Id and is handed, with the injected product, commercial and locale
 * services, to each new BasePseudoPopUpViewModel. Executing the command and showing information
 * both open the same popup.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.PseudoArticle.Views;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareV18.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.SoftwareV18Dialog.Commands;

public class BasePseudoArticleCommand : ICatalogCommand
{
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ICommercialService _commercialService;
    private readonly ILocaleAppComponent _localAppComponent;

    public string Id { get; }

    public BasePseudoArticleCommand(IPopupService popupService, IProductService productService,
        ICommercialService commercialService, ILocaleAppComponent localAppComponent, string deviceId)
    {
        Id = deviceId;
        _popupService = popupService;
        _productService = productService;
        _commercialService = commercialService;
        _localAppComponent = localAppComponent;
    }

    public void OnExecute(ICatalogItem catalogItem,
        CatalogItemViewModel catalogItemViewModel)
    {
        // A fresh view model is created on every call; when no popup service was injected, nothing
        // is shown.
        _popupService?.ShowModal<BasePseudoPopUpView>(
            new BasePseudoPopUpViewModel(catalogItem, _productService, _commercialService, _localAppComponent, Id), null);
    }

    public void OnShowInformation(ICatalogItem catalogItem,
        CatalogItemViewModel catalogItemViewModel)
    {
        // Information requests reuse the execute path, so both open an identical popup.
        OnExecute(catalogItem, catalogItemViewModel);
    }
}
