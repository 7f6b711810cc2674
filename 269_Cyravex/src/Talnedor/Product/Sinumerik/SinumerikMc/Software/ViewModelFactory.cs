/*
 * Builds the software master view model for the SinumerikMc product. The constructor stores five
 * services, and each call to Master hands those same five services to a newly constructed
 * MasterViewModel. Callers therefore get a new instance per call, while every instance shares the
 * services held here.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software;

internal class ViewModelFactory : IViewModelFactory
{
    private readonly ILocalizationService _localization;
    private readonly IUpdateHandler _updateHandler;
    private readonly IPopupService _popupService;
    private readonly IDialogService _dialogService;
    private readonly ISinumerikDataProvider _dataProvider;

    public ViewModelFactory(ILocalizationService localization, IUpdateHandler updateHandler, IPopupService popupService,
        IDialogService dialogService, ISinumerikDataProvider dataProvider)
    {
        _localization = localization;
        _updateHandler = updateHandler;
        _popupService = popupService;
        _dialogService = dialogService;
        _dataProvider = dataProvider;
    }

    /// <summary>
    /// Returns a new MasterViewModel on every call and never caches one. Two calls give two view
    /// models with separate item lists but the same update handler and data provider.
    /// </summary>
    public MasterViewModelBase Master()
    {
        var viewModel = new MasterViewModel(_localization, _updateHandler, _popupService, _dialogService, _dataProvider);
        return viewModel;
    }
}
