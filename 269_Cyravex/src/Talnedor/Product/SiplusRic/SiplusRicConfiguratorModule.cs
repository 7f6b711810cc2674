/*
 * Plugs the SiplusRic configurator into the host as a Prism module. The constructor stores the
 * injected services and builds a desktop service wrapper from the popup, dialog and TST services.
 * Initialize then creates the single MainViewModel, registers it with navigation under the module
 * name, and subscribes to lifecycle events. Selecting the module in a project or in the portal
 * refreshes the view model, and an unselect message resets it. Each subscription filters on the
 * module name, so events for other modules are ignored.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.SiplusRic.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SiplusRic;

public class SiplusRicConfiguratorModule : IModule
{
    /// <summary>
    /// This is the one key used both to register with navigation and to filter the three
    /// subscriptions in Initialize.
    /// </summary>
    private const string ModuleName = "SiplusRicConfigurator";

    private readonly INavigationManager _navigation;
    private readonly IStateMachineClientApplication _application;
    private readonly IMessenger _messenger;
    private readonly ITstServiceWrapper _serviceWrapper;
    private readonly IStateMachineClientBusiness _business;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IDesktopSpecificServiceWrapper _desktopSpecificServiceWrapper;
    private MainViewModel _mainViewModel;

    public SiplusRicConfiguratorModule(INavigationManager navigation, IStateMachineClientApplication application, IMessenger messenger, ITstServiceWrapper serviceWrapper, IPopupService popupService, IDialogService dialogService, IStateMachineClientBusiness business, IChangeTrackingService changeTrackingService)
    {
        _navigation = navigation;
        _application = application;
        _messenger = messenger;
        _serviceWrapper = serviceWrapper;
        _business = business;
        _changeTrackingService = changeTrackingService;
        _desktopSpecificServiceWrapper = new DesktopSpecificServiceWrapper(popupService, dialogService, serviceWrapper);
    }

    private static bool IsThisModule(string appModule)
    {
        return appModule == ModuleName;
    }

    private void OnUnselected(AppModuleUnselectedTechMessage message)
    {
        _mainViewModel.Reset();
    }

    private void OnSelected(ApplicationModuleSelectedState state)
    {
        // The null-conditional skips the refresh if a selection state is delivered before
        // Initialize has created the view model.
        _mainViewModel?.Refresh();
    }

    public void Initialize()
    {
        _mainViewModel = new MainViewModel(_serviceWrapper, _desktopSpecificServiceWrapper, _business, _changeTrackingService);
        _navigation.RegisterModule(ModuleName, _mainViewModel);

        // Project and portal selection are separate state types, but both are routed to the same
        // refresh handler.
        _application.Subscribe<ModuleInProjectSelectedState>(OnSelected, state => IsThisModule(state.AppModule));
        _application.Subscribe<ModuleInPortalSelectedState>(OnSelected, state => IsThisModule(state.AppModule));
        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnUnselected, message => IsThisModule(message.AppModule));
    }
}
