/*
 * Creates Sinumerik One software view models from services injected once in the constructor.
 * Master returns a new MasterViewModel on each call, and every instance receives the same
 * localization, update handler, dialog, popup and data provider instances that the factory holds.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software;

internal class ViewModelFactory : IViewModelFactory
{
    private readonly ILocalizationService _localization;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ISinumerikOneDataProvider _dataProvider;

    public ViewModelFactory(
        ILocalizationService localization,
        IUpdateHandler updateHandler,
        IDialogService dialogService,
        IPopupService popupService,
        ISinumerikOneDataProvider dataProvider)
    {
        _localization = localization;
        _updateHandler = updateHandler;
        _dialogService = dialogService;
        _popupService = popupService;
        _dataProvider = dataProvider;
    }

    public MasterViewModelBase Master()
    {
        // Each call builds a fresh view model, so callers own the instance that comes back, and no
        // state carries over between two masters.
        return new ViewModels.MasterViewModel(_localization, _updateHandler, _dialogService, _popupService, _dataProvider);
    }
}
