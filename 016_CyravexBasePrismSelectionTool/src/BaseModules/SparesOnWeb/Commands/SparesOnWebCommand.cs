/*
 * Catalog command with the id SparesOnWeb that opens a modal spares popup for a catalog item. Both
 * execute and show-information take the same path, building a new SparesOnWebPopUpViewModel from
 * the item and the injected product, commercial and text services on each call.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.Views;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.Commands;

internal class SparesOnWebCommand : ICatalogCommand
{
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ICommercialService _commercialService;
    private readonly ITextAppComponent _textAppComponent;

    public SparesOnWebCommand(IPopupService popupService, IProductService productService, ICommercialService commercialService, 
        ITextAppComponent textAppComponent)
    {
        _popupService = popupService;
        _productService = productService;
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
    }

    public string Id => "SparesOnWeb";

    public void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        // When the popup service is null, nothing is shown and no view model is built. The view
        // model is created per call, so no popup state carries over between items.
        _popupService?.ShowModal<SparesOnWebPopUpView>(
            new SparesOnWebPopUpViewModel(catalogItem, _productService, _commercialService, _textAppComponent), null);
    }

    public void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        OnExecute(catalogItem, catalogItemViewModel);
    }
}
