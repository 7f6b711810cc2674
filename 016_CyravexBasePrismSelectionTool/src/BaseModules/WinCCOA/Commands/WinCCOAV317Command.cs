/*
 * Opens the WinCCOA detail popup for a catalog item. Executing the item and asking for its
 * information both build a fresh WinCCOAPopUpViewModel from the item and the injected product and
 * commercial services, then show it modally.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.Views;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.WinCCOA.Commands;

public class WinCCOAV317Command : ICatalogCommand
{
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ICommercialService _commercialService;
    /// <summary>
    /// This is the fixed key "WinCCOAV317", the same key the view model uses to look up its
    /// description.
    /// </summary>
    public string Id => "WinCCOAV317";

    public WinCCOAV317Command(IPopupService popupService, 
                              IProductService productService,
                              ICommercialService commercialService)
    {
        _popupService = popupService;
        _productService = productService;
        _commercialService = commercialService;
    }
    
    public void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        var interactionModel = new WinCCOAPopUpViewModel(catalogItem, _productService, _commercialService);
        // If no popup service was injected, the null-conditional call skips the popup and the new
        // view model is discarded.
        _popupService?.ShowModal<WinCCOAPopUpView>(interactionModel);
    }

    public void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel)
    {
        OnExecute(catalogItem, catalogItemViewModel);
    }
}
