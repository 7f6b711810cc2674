/*
 * Holds the rows shown on the overview and rebuilds them from the manager. The constructor
 * subscribes to the manager's Changed event, so every change the manager reports rebuilds the
 * whole list through Refresh.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;

internal class OverviewViewModel : ViewModelBase
{
    private readonly IManager _manager;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    public FastObservableCollection<OverviewArticleViewModel> Articles { get; } = [];

    public OverviewViewModel(IManager manager, IDialogService dialogService, IPopupService popupService)
    {
        _manager = manager;
        _dialogService = dialogService;
        _popupService = popupService;
        _manager.Changed += ModelChanged;
    }

    private void ModelChanged(object? sender, EventArgs e)
    {
        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();

        Update();
    }

    private void Update()
    {
        // Notifications are held back while the list is cleared and refilled, so bindings see the
        // finished list rather than each single change.
        using (Articles.SuppressEvents())
        {
            Articles.Clear();

            // Main modules are listed first, then accessories, and each group numbers its rows
            // from 0. For example, two main modules and one accessory get the indexes 0, 1 and 0.
            var mainModules = _manager.GetSelectedMainModules().ToList();
            var accessories = _manager.GetSelectedAccessories().ToList();

            for (var index = 0; index < mainModules.Count; index++)
            {
                var mlfb = mainModules[index];
                Articles.Add(
                    new OverviewArticleMainModuleViewModel(_manager, mlfb, _dialogService, _popupService, index)
                );
            }

            for (var index = 0; index < accessories.Count; index++)
            {
                var mlfb = accessories[index];
                Articles.Add(
                    new OverviewArticleAccessoryViewModel(_manager, mlfb, _dialogService, _popupService, index)
                );
            }
        }
    }
}
