/*
 * Catalog command with the id "CDT" that opens a modal CdtPopUpView, backed by a new CdtViewModel
 * for the chosen catalog item. Executing the command and showing information both do the same
 * thing. The view model receives the product, commercial and text services so it can load the
 * description and open the live configurator link.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.Views;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProcessControlSystemCDT.Commands;

public class CdtCommand : ICatalogCommand
{
    private readonly ICommercialService _commercialService;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;

    public CdtCommand(IPopupService popupService, IProductService productService, ICommercialService commercialService, ITextAppComponent textAppComponent)
    {
        _popupService = popupService;
        _productService = productService;
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
    }

    public string Id => "CDT";

    public void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        // If the popup service is null, the null-conditional call does nothing, and the view model
        // is never constructed.
        _popupService
            ?.ShowModal<CdtPopUpView>(new CdtViewModel(catalogItem, _productService, _commercialService, _textAppComponent));
    }

    public void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        OnExecute(catalogItem, catalogItemViewModel);
    }
}
