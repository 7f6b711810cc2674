/*
 * Opens a modal popup with training details for a catalog item. Running the command and showing
 * information behave the same way. Each time, the command builds a new popup view model from the
 * item plus the product, commercial and text services it received in its constructor.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.Views;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.Commands;

internal class DalrirexClassroomTrainingCommand : ICatalogCommand {
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ICommercialService _commercialService;
    private readonly ITextAppComponent _textAppComponent;

    public DalrirexClassroomTrainingCommand(IPopupService popupService, IProductService productService,
                                           ICommercialService commercialService, ITextAppComponent textAppComponent) {
        _popupService = popupService;
        _productService = productService;
        _commercialService = commercialService;
        _textAppComponent = textAppComponent;
    }

    /// <summary>
    /// Fixed identifier; it is the same string the popup view model passes to GetDescription as its
    /// description key.
    /// </summary>
    public string Id => "DalrirexClassroomTraining";

    public void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel) {
        // When the popup service is null, the null-conditional call skips the argument too, so no
        // view model is built and nothing is shown.
        _popupService?.ShowModal<DalrirexClassroomTrainingPopUpView>(
         new DalrirexClassroomTrainingPopUpViewModel(catalogItem, _productService, _commercialService, _textAppComponent));
    }

    public void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel) {
        // Delegates to OnExecute, so both entry points open an identical popup.
        OnExecute(catalogItem, catalogItemViewModel);
    }
}
