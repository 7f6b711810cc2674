/*
 * Creates the 828D documentation master view model. It keeps the localization, update, dialog and
 * popup services and the documentation loader from its constructor, and passes them unchanged to
 * every DocumentationMasterViewModel it creates.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.Structure;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.ViewModels;

internal class ViewModelFactory
{
    private readonly ILocalizationService _localizationService;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly DocumentationLoader _documentationLoader;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ViewModelFactory" /> class.
    /// </summary>
    public ViewModelFactory(ILocalizationService localizationService,
        IUpdateHandler updateHandler, IDialogService dialogService, IPopupService popupService,
        DocumentationLoader documentationLoader)
    {
        _localizationService = localizationService;
        _updateHandler = updateHandler;
        _dialogService = dialogService;
        _popupService = popupService;
        _documentationLoader = documentationLoader;
    }

    /// <summary>
    /// deviceTypeId is not used. Each call returns a new view model bound to the fixed 828D header
    /// and subheader text ids, which the view model resolves through the localization service when
    /// it is constructed.
    /// </summary>
    public Core.ViewModels.MasterViewModelBase Master(string deviceTypeId)
    {
        var headerText = "Sinumerik828d.Documentation.Header";
        var subheaderText = "Sinumerik828d.Documentation.SubHeader";
        return new DocumentationMasterViewModel(_localizationService, _updateHandler, _dialogService, _popupService, _documentationLoader, headerText, subheaderText);
    }
}
