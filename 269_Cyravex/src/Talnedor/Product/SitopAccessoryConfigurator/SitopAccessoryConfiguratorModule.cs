/*
 * Hooks the accessory configurator into the application. Initialize builds one MasterViewModel,
 * registers it with the navigation manager, adds a solution-graph repair check, and subscribes to
 * the module-selection states and to the unselect message. Selecting this module in a project or
 * portal refreshes the view model, and unselecting it resets it. The constructor only stores its
 * services, so nothing happens until Initialize runs. Both handlers rely on the view model that
 * Initialize creates before it subscribes them.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Helper;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator;

public class SitopAccessoryConfiguratorModule : IModule
{
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IUserSelectionService _userSelectionService;
    private readonly ISolutionGraphRepairService _solutionGraphRepairService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    /// <summary>
    /// Created once in Initialize and shared by both handlers; it is null until then.
    /// </summary>
    private MasterViewModel _mainViewModel;

    public SitopAccessoryConfiguratorModule(
        INavigationManager navigationManager,
        IMessenger messenger,
        IStateMachineClientApplication stateMachineClientApplication,
        IUserSelectionService userSelectionService,
        ISolutionGraphRepairService solutionGraphRepairService,
        IDialogService dialogService,
        IPopupService popupService)
    {
        _navigationManager = navigationManager;
        _messenger = messenger;
        _stateMachineClientApplication = stateMachineClientApplication;
        _userSelectionService = userSelectionService;
        _solutionGraphRepairService = solutionGraphRepairService;
        _dialogService = dialogService;
        _popupService = popupService;
    }

    public bool Active { get; private set; }

    public void Initialize()
    {
        // This literal is the registration key, and IsThisModule matches the same value, so all of
        // them must change together.
        _mainViewModel = new MasterViewModel("SitopAccessoryConfigurator", _userSelectionService, _dialogService, _popupService);
        _navigationManager.RegisterModule("SitopAccessoryConfigurator", _mainViewModel);

        _solutionGraphRepairService.Regist(SitopAccessoryRepairer.MustRepairSolutionGraph);

        // Both selected states go to one handler, and the filter passes only states whose
        // AppModule equals this module's name.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState, state => IsThisModule(state.AppModule));

        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
    }

    /// <summary>
    /// Exact, case-sensitive comparison; a null appModule gives false.
    /// </summary>
    private static bool IsThisModule(string appModule) => appModule == "SitopAccessoryConfigurator";

    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        // Repeats the subscription filter, so the reset runs only for this module even if the
        // handler is reached another way.
        if (!IsThisModule(message.AppModule))
            return;

        _mainViewModel.Reset();
    }

    private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
    {
        if (!IsThisModule(state.AppModule))
            return;

        _mainViewModel.Refresh();
    }
}
