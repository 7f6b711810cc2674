/*
 * Stores six injected services and passes all of them to a new MasterViewModel on every Master()
 * call. Each call returns a fresh instance, so callers share the services but never view-model
 * state such as filters or selection. The services are captured once at construction and cannot be
 * swapped afterwards.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Microsoft.Practices.Prism.Mvvm;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software;
internal class ViewModelFactory : IViewModelFactory
{
    private readonly ILocalizationService _localization;
    private readonly ISoftwareFilterLoader _softwareFilterLoader;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    /// <summary>
    /// Typed to the 808D data provider, unlike the general provider interfaces used elsewhere,
    /// because the 808D MasterViewModel takes this type.
    /// </summary>
    private readonly ISinumerik808DataProvider _dataProvider;

    public ViewModelFactory(
        ILocalizationService localization,
        IUpdateHandler updateHandler,
        ISoftwareFilterLoader softwareFilterLoader,
        IDialogService dialogService,
        IPopupService popupService,
        ISinumerik808DataProvider dataProvider)
    {
        _localization = localization;
        _updateHandler = updateHandler;
        _softwareFilterLoader = softwareFilterLoader;
        _dialogService = dialogService;
        _popupService = popupService;
        _dataProvider = dataProvider;
    }

    /// <summary>
    /// Exposes the 808D-specific view model through the MasterViewModelBase type that
    /// IViewModelFactory requires; the arguments follow the order of this constructor's parameters.
    /// </summary>
    public MasterViewModelBase Master()
    {
        return new MasterViewModel(_localization, _updateHandler, _softwareFilterLoader, _dialogService, _popupService, _dataProvider);
    }
}
