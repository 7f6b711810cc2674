/*
 * Runs the portal view: it holds the portal tab items, picks which application module fills the
 * main area, and manages an optional side bar. The constructor resolves services and subscribes to
 * mall connection changes, update progress, portal activation messages and solution create/close
 * states. Initialize must run after construction to create the export services, the portal
 * commands and the fixed list of tab items. When the portal view is activated, the last
 * application module is mapped to a portal module, a default solution is created if none exists,
 * and a portal selection message goes to the application state client. ModuleInPortalSelectedState
 * notifications then select the matching tab and set CurrentAppModule. Dispose detaches the
 * handlers it registered and disposes the items it owns.
 */
#nullable enable

using Cyravex.Base.Prism.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Text;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.Details;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels;

public class MasterViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Created on first read of AppItems and set back to null in Dispose, so a read after Dispose
    /// yields a new empty collection.
    /// </summary>
    private ObservableCollection<AppItemViewModel>? _appItems;
    private readonly IStateMachineClientApplication _applicationStateClient;
    private readonly IAppSettings _appSettings;
    private readonly IStateMachineClientBusiness _businessStateClient;
    private readonly ICommercialService _commercialService;
    /// <summary>
    /// The module shown in the main area; it may be a tab item itself (ConfigurationsViewModel) or
    /// a module resolved through the navigation manager.
    /// </summary>
    private ViewModelBase? _currentAppModule;
    private readonly IEditionsService _editionsService;
    private bool _isUpdateAvailable;
    private IMallLoginPresenter? _loginPresenter;
    private IExportTasksPresenter? _exportTasksPresenter;
    private readonly IFeatureService _featureService;
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IPluginRepository _pluginRepository;
    private PortalCommandsViewModel? _portalCommands;
    /// <summary>
    /// Starts as null despite the non-nullable type, so SearchInput returns null until it is first
    /// assigned.
    /// </summary>
    private string _searchInput = null!;
    private IShareProjectPresenter? _shareProjectPresenter;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IUpdateService _updateService;
    private readonly IExtensibleGroupRepository _extensibleGroupRepository;
    private bool _isCompactView;
    private ViewModelBase? _sideBarModule;
    private bool _showSideBar;
    /// <summary>
    /// Assigned only in Initialize; ExportTasksPresenter passes it on, so that presenter must not
    /// be read before Initialize when AWS export is enabled.
    /// </summary>
    private ITstEcadExportService _tstEcadExportService;
    private IQuadatoExportModuleStateService _quadatoExportModuleStateService;
    private readonly IPopupService _popupService;
    private readonly ICustomerSupportService _customerSupportService;
    #endregion

    /// <summary>
    /// Most dependencies come from ServiceLocator, not from parameters. Dispose removes the mall,
    /// update and messenger handlers attached here.
    /// </summary>
    public MasterViewModel(INavigationManager navigationManager, IPopupService popupService, ICustomerSupportService customerSupportService, ITextAppComponent textAppComponent)
    {
        _navigationManager = navigationManager;
        _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
        _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        _businessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        _editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
        _commercialService.MallConnectionChanged += OnMallConnectionChanged;

        _applicationStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
        _applicationStateClient.Subscribe<ModuleInPortalSelectedState>(OnPortalStartModuleSelectedState);

        _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
        _messenger.Subscribe<PortalViewActivatedTechMessage>(OnViewActivatedTechMessage);
        _updateService = ServiceLocator.Current.GetInstance<IUpdateService>();
        _updateService.UpdateProgress += OnUpdateProgress;
        _pluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
        _extensibleGroupRepository = ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>();
        _featureService = FeatureFlags.Service;
        _popupService = popupService;
        _customerSupportService = customerSupportService;
        ShowCustomerSupportCommand = new UiCommandWrapper(new ShowCustomerSupportCommand(_customerSupportService, _popupService, textAppComponent, _solutionGraph), null);

        // Both solution states raise a change for IsSupportAvailable, so bindings query the
        // support service again whenever a solution is created or closed.
        _businessStateClient.Subscribe<SolutionClosedState>(OnSolutionChanged);
        _businessStateClient.Subscribe<SolutionCreatedState>(OnSolutionChanged);
    }

    private void OnSolutionChanged(Cyravex.State.IState state)
    {
        OnPropertyChanged(nameof(IsSupportAvailable));
    }

    public ICommand ShowCustomerSupportCommand { get; }

    /// <summary>
    /// Lazily creates an empty collection; Initialize fills it in tab order.
    /// </summary>
    public ObservableCollection<AppItemViewModel> AppItems => _appItems ??= [];

    public ViewModelBase? CurrentAppModule
    {
        get => _currentAppModule;
        // Raises the change even when the value is the same, and always hides the side bar, so any
        // module switch closes an open side panel.
        set
        {
            _currentAppModule = value;
            RaisePropertyChanged(nameof(CurrentAppModule));
            ShowSideBar = false;
        }
    }

    /// <summary>
    /// Evaluated on each read; no change notification is raised for it.
    /// </summary>
    public  bool IsShareProjectPresenterVisible => !_editionsService.IsEghEdition;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is an update available.
    /// </summary>
    /// <value><c>True</c> if this instance is an update available; otherwise, <c>false</c>.</value>
    public bool IsUpdateAvailable
    {
        get => _isUpdateAvailable;
        set
        {
            if (_isUpdateAvailable == value)
            {
                return;
            }

            _isUpdateAvailable = value;
            RaisePropertyChanged(nameof(IsUpdateAvailable));
        }
    }

    /// <summary>
    /// Not cached: each read asks the support service, and changes are signalled on mall connection
    /// changes and on solution create or close.
    /// </summary>
    public bool IsSupportAvailable => _customerSupportService.IsSupportAvailable();

    /// <summary>
    /// Gets the mall presenter
    /// </summary>
    public IMallLoginPresenter LoginPresenter => _loginPresenter ??= MallLoginFactory.GetMallLoginPresenter(_popupService);

    /// <summary>
    /// A feature counts as enabled whenever its mode differs from the feature's default mode; the
    /// same rule applies to the local export flag below.
    /// </summary>
    public bool IsTstEcadAwsExportEnabled => _featureService.GetMode(TstEcadAwsExportFeature.Instance) != TstEcadAwsExportFeature.DefaultMode;

    public bool IsTstEcadLocalExportEnabled => _featureService.GetMode(TstEcadLocalExportFeature.Instance) != TstEcadLocalExportFeature.DefaultMode;

    /// <summary>
    /// Returns null while AWS export is disabled; otherwise it creates the export button view model
    /// once from the services set in Initialize.
    /// </summary>
    public IExportTasksPresenter? ExportTasksPresenter => !IsTstEcadAwsExportEnabled ? null : _exportTasksPresenter ??= new ExportTasksButtonViewModel(_tstEcadExportService, _quadatoExportModuleStateService);

    public bool PortalAppNavigationClosed
    {
        // The value lives in the application settings, so it is not held in a field here and
        // persists through them.
        get => _appSettings.PortalAppNavigationClosed;
        set
        {
            _appSettings.PortalAppNavigationClosed = value;
            RaisePropertyChanged(nameof(PortalAppNavigationClosed));
        }
    }

    /// <summary>
    /// Gets or sets the portal commands.
    /// </summary>
    /// <value>The portal commands.</value>
    public PortalCommandsViewModel? PortalCommands
    {
        get => _portalCommands;
        set
        {
            _portalCommands = value;
            RaisePropertyChanged(nameof(PortalCommands));
        }
    }

    /// <summary>
    /// Gets or sets the search input. Passes the input to the  <see cref="ShowGlobalSearchCommand"/> when changed
    /// </summary>
    /// <value>The search input.</value>
    public string SearchInput
    {
        get => _searchInput;
        set
        {
            // Every non-empty assignment executes a new ShowGlobalSearchCommand seeded with the
            // text; null or "" is stored and notified without starting a search.
            _searchInput = value;

            if (!string.IsNullOrEmpty(_searchInput))
            {
                new ShowGlobalSearchCommand {PreSearchInput = SearchInput}.Execute(null);
            }

            RaisePropertyChanged(nameof(SearchInput));
        }
    }

    /// <summary>
    /// Gets the mall presenter
    /// </summary>
    public IShareProjectPresenter ShareProjectPresenter
    {
        // Created once on first read with the icon-button-with-text visualization mode, then
        // reused.
        get
        {
            if (_shareProjectPresenter is not null)
            {
                return _shareProjectPresenter;
            }

            var options = new ShareProjectMetaInfos(ShareProjectConstants.VisualizationMode.IconButtonWithText);
            _shareProjectPresenter = ShareProjectFactory.GetShareProjectPresenter(options, _popupService);
            return _shareProjectPresenter;
        }
    }

    public ViewModelBase? SideBarModule
    {
        get => _sideBarModule;
        set
        {
            // Assigning the same instance does nothing. Otherwise the old module is reset before
            // it is replaced, the new one is refreshed, and ShowSideBar follows whether a module
            // is now set, so null closes the side bar.
            if (_sideBarModule == value)
            {
                return;
            }
            _sideBarModule?.Reset();
            _sideBarModule = value;
            _sideBarModule?.Refresh();
            OnPropertyChanged(nameof(SideBarModule));
            ShowSideBar = _sideBarModule is not null;
        }
    }

    public bool ShowSideBar
    {
        get => _showSideBar;
        // Guarded so that bindings are notified only on a real change.
        set
        {
            if (_showSideBar == value)
            {
                return;
            }
            _showSideBar = value;
            OnPropertyChanged(nameof(ShowSideBar));
        }
    }

    public bool IsCompactView
    {
        get => _isCompactView;
        set
        {
            // Mirrors the compact flag of PortalCommands; it is set by
            // OnPortalCommandPropertiesChanged.
            _isCompactView = value;
            RaisePropertyChanged(nameof(IsCompactView));
        }
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public override void Dispose()
    {
        // Order: the base is disposed first, then the login presenter, then event handlers are
        // detached, then the tab items are disposed and dropped, and the portal commands are
        // disposed last, after their PropertyChanged handler is removed.
        base.Dispose();
        _loginPresenter?.Dispose();
        _loginPresenter = null;
        
        if (_commercialService is not null)
        {
            _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
        }

        if (_updateService is not null)
        {
            _updateService.UpdateProgress -= OnUpdateProgress;
        }

        if (PortalCommands is not null)
        {
            PortalCommands.PropertyChanged -= OnPortalCommandPropertiesChanged;
        }

        _messenger?.Unsubscribe<PortalViewActivatedTechMessage>(OnViewActivatedTechMessage);
        // The ?? [] fallback lets Dispose run when AppItems was never read or Dispose already ran.
        foreach (var item in _appItems ?? [])
        {
            item.Dispose();
        }
        _appItems = null;

        _portalCommands?.Dispose();
    }

    /// <summary>
    /// Gets the app module.
    /// </summary>
    /// <param name="moduleName">The name of the module.</param>
    /// <returns>ViewModelBase.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="moduleName" /> is <see langword="null" />.</exception>
    /// <exception cref="Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.NavigationManagerException">No application module found with name '" + moduleName + "'</exception>
    /// <exception cref="Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels.NavigationManagerException">The instance of '" + moduleName + "' must be derived from the class '" + nameof (ModuleViewModelBase) + "'.</exception>
    private ModuleViewModelBase GetAppModule(string moduleName)
    {
        if (string.IsNullOrEmpty(moduleName))
        {
            throw new ArgumentNullException(nameof(moduleName));
        }

        var appModule = _navigationManager.GetViewModelForModule(moduleName);
        if (appModule is null)
        {
            throw new NavigationManagerException("No application module found with name '" + moduleName + "'");
        }

        if (appModule is not ModuleViewModelBase moduleViewModelBase)
        {
            throw new NavigationManagerException($"The instance of '{moduleName}' must be derived from the class '{nameof(ModuleViewModelBase)}'.");
        }

        return moduleViewModelBase;
    }

    /// <summary>
    /// Maps an application module name to the portal module that should open. For example, null
    /// gives "PortalStartModule", "Dc24VoltConfigurator" gives "PortalStartModule", and
    /// "ProjectDeviceProperties" gives itself only while a device is selected and "Projects"
    /// otherwise.
    /// </summary>
    private string GetPartnerPortalApplicationModule(string? projectModule)
    {
        if (string.IsNullOrEmpty(projectModule))
        {
            return "PortalStartModule";
        }

        // Especially the "ProjectDevice" module needs strong treatment, because the module assignment to the project tree
        // offers many possibilities for application modules. To address this, we check for that very specific case and
        // let it determine the target portal element (independent of the item position in the project tree ("view" or
        // "logic" etc.)).
        if ("ProjectDeviceProperties" == projectModule)
        {
            var device = _businessStateClient.GetSelectedDevice();
            return device is not null ? "ProjectDeviceProperties" : "Projects";
        }

        // The table is rebuilt on each call; a null lookup result falls back to the input name, so
        // a module missing from the table maps to itself.
        return new Dictionary<string, string>
        {
            { "LogicalNetworkConfigurator", "PortalStartModule" },
            { "PhysicalNetworkConfigurator", "PortalStartModule" },
            { "Dc24VoltConfigurator", "PortalStartModule" },
            { "EquipmentIdentifier", "PortalStartModule" },
            { "Cyravex.Tst.Product.SafetyEvaluation.Plugin.SafetyMainModule", "PortalStartModule" },
            { "Desktop.Plugin.Modules.Axis.SizerDriveOverviewModule", "PortalStartModule" }
        }.GetKeyValue(projectModule) ?? projectModule;
    }

    /// <summary>
    /// Initializes this instance. Should be called within MEF after import of MasterView and ViewModel is complete.
    /// </summary>
    public void Initialize()
    {
        _tstEcadExportService = ServiceLocator.Current.GetInstance<ITstEcadExportService>();
        var appState = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
        var messenger = ServiceLocator.Current.GetInstance<IMessenger>();
        _quadatoExportModuleStateService = new QuadatoExportModuleStateService(appState, messenger);
        PortalCommands = new PortalCommandsViewModel();
        // Keeps IsCompactView in sync with the portal commands; Dispose detaches this handler.
        PortalCommands.PropertyChanged += OnPortalCommandPropertiesChanged;

        // Passe in gewünschter Reihenfolge an Hauptfenster Tab-Control an
        AppItems.Add(new PortalStartViewModel());
        // The position in AppItems is the tab order, and the start item must stay first because
        // OnPortalStartModuleSelectedState falls back to the first item.
        AppItems.Add(new NewDeviceViewModel());
        AppItems.Add(new ProjectsViewModel());
        AppItems.Add(new ConfigurationsViewModel());
        AppItems.Add(new OrderListViewModel());
        AppItems.Add(new ProjectSwitchViewModel());
        AppItems.Add(new OptionsViewModel());
        AppItems.Add(new GlobalSearchViewModel());
    }

    private void OnPortalCommandPropertiesChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Any property change re-reads the flag; a sender of another type yields false.
        var portalCommandsViewModel = sender as PortalCommandsViewModel;
        IsCompactView = portalCommandsViewModel?.IsCompactView ?? false;
    }

    private bool IsPluginExtensibleGroupModule(string moduleName)
    {
        // True only when the module is a plugin module, the selected project is an ExtensibleGroup
        // and no device is selected.
        bool isPluginModule = _pluginRepository.IsPluginModule(moduleName);
        bool isProjectExtensibleGroup = _businessStateClient.GetSelectedProject() is ExtensibleGroup;
        Device? verifiedSelectedDevice = _businessStateClient.GetSelectedDevice();

        return isPluginModule && isProjectExtensibleGroup && null == verifiedSelectedDevice;
    }

    private void OnMallConnectionChanged()
    {
        // Commands are refreshed before support availability is re-raised, since both can depend
        // on the mall connection.
        PortalCommands?.RefreshCommands();
        RaisePropertyChanged(nameof(IsSupportAvailable));
    }

    private void OnPortalStartModuleSelectedState(ModuleInPortalSelectedState state)
    {
        // A null state or an empty module name both throw ArgumentNullException.
        if (string.IsNullOrEmpty(state?.AppModule))
        {
            throw new ArgumentNullException(nameof(state));
        }
        // Updates the configurator list for the selected device before a tab is chosen; this does
        // nothing when no device is selected.
        RefreshConfigurators();
        // The first item whose GetAppItemInstance recognizes the module wins. The fallback casts
        // only the first element, which is the PortalStartViewModel once Initialize has run, and
        // gives null when AppItems is empty.
        var item = AppItems.FirstOrDefault(item => item.GetAppItemInstance(state.AppModule) is not null) ??
                   AppItems.Cast<PortalStartViewModel>().FirstOrDefault();

        // A plugin module on an extensible-group project with no device is redirected to the
        // Projects tab unless the Configurations tab already matched.
        if (IsPluginExtensibleGroupModule(state.AppModule) && item is not ConfigurationsViewModel)
        {
            item = AppItems.First(item => item is ProjectsViewModel)!;
            item.IsSelected = true;
        }

        // First throws if no NewDeviceViewModel is present, so this handler needs Initialize to
        // have run.
        var newDevice = AppItems.First(item => item is NewDeviceViewModel);
        newDevice.IsEnabled = ShouldNewDeviceBeEnabled();

        if (item is null)
        {
            throw new NavigationManagerException("The matching element with the name '" + state.AppModule + "' was not found in portal view.");
        }

        // The Configurations tab is itself the module, so it becomes CurrentAppModule after a
        // refresh rather than being resolved by name.
        if (item is ConfigurationsViewModel)
        {
            // To see the project name in the Tab item (ConfigurationViewModel)
            item.Refresh();
            CurrentAppModule = item;
        }
        else if(item.AppNameId == "ProjectView")
        {
            // The "ProjectView" item only runs the switch view command and leaves CurrentAppModule
            // unchanged; PortalCommands must exist, which Initialize ensures.
            _portalCommands!.SwitchViewCommand.Execute();
        }
        else
        {
            // A new application view is needed
            CurrentAppModule = GetAppModule(item.AppNameId);
        }

        // The item is selected last so the module is in place before the selection is signalled.
        if (!item.IsSelected)
        {
            item.IsSelected = true;
        }
    }

    private bool ShouldNewDeviceBeEnabled()
    {
        // Adding a new device stays enabled unless the selected project is an ExtensibleGroup with
        // a known group type whose project subtree exists and lacks the AddNewDevice command.
        var project = _businessStateClient.GetSelectedProject() as ExtensibleGroup;

        if (project is null)
        {
            return true;
        }

        var groupType = _extensibleGroupRepository.GetGroupType(project);

        if (groupType is null)
        {
            return true;
        }

        // The subtree is built from read-only accessors for the project and the graph, created by
        // the plugin accessor factory.
        var factory = ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>();
        var projectReadOnly = (IReadOnlyExtensibleGroup)factory.CreateAccessor(project);
        var graph = factory.CreateReadOnlyGraph();

        var tree = groupType.GetProjectSubTree(projectReadOnly, graph);

        if (tree is null)
        {
            return true;
        }

        return tree.Items.Contains(ProjectTreeCommands.AddNewDevice);
    }
    /// <summary>
    /// Called when update progress changed.
    /// </summary>
    /// <param name="args">The <see cref="Cyravex.SelectionTool.Platform.Siemens.Update.ProgressEventArgs"/> instance containing the event data.</param>
    private void OnUpdateProgress(ProgressEventArgs args)
    {
        // Only the available and finished steps change the flag; every other step leaves it as it
        // is.
        switch (args.CurrentUpdateStep)
        {
            case UpdateSteps.UpdateAvailable:
                IsUpdateAvailable = true;
                break;
            case UpdateSteps.FinishSuccessfully:
                IsUpdateAvailable = false;
                break;
        }
    }

    /// <summary>
    /// Handles the MessengerMessage if the navigation shell view model is activated.
    /// </summary>
    /// <param name="message">The message.</param>
    private void OnViewActivatedTechMessage(PortalViewActivatedTechMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        // Re-reading LoginPresenter creates the presenter if it does not exist yet, so the null
        // check never skips the refresh.
        LoginPresenter?.Refresh();

        // Reset selected portal state
        AppItems.ForEach(item => item.IsSelectedInternal = false);

        // Perform portal-specific module selection before navigating to the portal view.
        var lastState = _applicationStateClient.GetCurrentState() as ApplicationModuleSelectedState;
        var partnerPortalProjectModule = GetPartnerPortalApplicationModule(lastState?.AppModule);

        // Runs before the message is processed, so a default solution already exists when the
        // state client handles the portal selection.
        PreparePortalView();
        _applicationStateClient.Process(new PortalModuleSelectedTechMessage(this, partnerPortalProjectModule));

        //Refresh view only if module is selected
        var portalModuleViewModels = AppItems.Where(a => a.IsSelected);
        foreach (var item in portalModuleViewModels)
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Prepares the portal view.
    /// </summary>
    private void PreparePortalView()
    {
        // only used for start portal view modules
        if (_businessStateClient.GetCurrentState() is ProjectsSelectedState)
        {
            return;
        }

        // Is a project already existing?
        var createdSolution = _solutionGraph.GetSolution();
        if (createdSolution is not null)
        {
            return;
        }

        // Create now a default project container (solution and required project).
        new FileNewCommand().Execute(null);
    }

    /// <summary>
    /// Refreshes this instance.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        // Clears the configurator tabs before rebuilding them and then restores the previously
        // displayed configurator.
        if (CurrentAppModule is ConfigurationsViewModel configurationsViewModel)
        {
            // if the tab items are not released, it cause's an UI exception, because unbinding is not done in right context

            var displayedModule = configurationsViewModel.SelectedConfigurator;
            configurationsViewModel.Configurators.Clear();
            ((ConfigurationsViewModel)CurrentAppModule!).RefreshConfigurators(_businessStateClient.GetSelectedDevice());
            configurationsViewModel.SelectedConfigurator = displayedModule;
        }

        CurrentAppModule?.Refresh();
        // A refresh always closes the side bar; the setter resets the module that was open.
        SideBarModule = null;
    }

    private void RefreshConfigurators()
    {
        // Without a selected device, the configurator list is left unchanged.
        var selectedDevice = _businessStateClient.GetSelectedDevice();
        if (selectedDevice is null)
        {
            return;
        }

        (AppItems.FirstOrDefault(appItem => appItem is ConfigurationsViewModel) as ConfigurationsViewModel)
            ?.RefreshConfigurators(selectedDevice);
    }

    public void UpdateConnectionTab()
    {
        var selectedDevice = _businessStateClient?.GetSelectedDevice();
        if (selectedDevice is null)
        {
            return;
        }

        // A device with at least one incoming or outgoing connection gets the connection tab, and
        // one with none loses it, but only while the Configurations tab is the current module.
        if (_solutionGraph.GetDirectIncomingConnections(selectedDevice).Any() ||
            _solutionGraph.GetDirectOutgoingConnections(selectedDevice).Any())
        {
            if (CurrentAppModule is ConfigurationsViewModel configurationsViewModel)
            {
                configurationsViewModel.AddConnectionTab();
            }
        }
        else if (CurrentAppModule is ConfigurationsViewModel configurationsViewModel)
        {
            configurationsViewModel.RemoveConnectionTab();
        }
    }

    /// <summary>
    /// Updates the visible application modules.
    /// </summary>
    /// <param name="modulesToShow">The list of application modules that should be visible.</param>
    public void UpdateVisibleModules(IList<ModuleViewModelBase> modulesToShow)
    {
        (_currentAppModule as ConfigurationsViewModel)?.UpdateVisibleModules(modulesToShow);
    }

    public void SelectSideBarModule(string moduleId)
    {
        // side bar module selected via hotkeys is deactivated
        if (moduleId == "SolutionNavigationTree")
        {
            SideBarModule = null;
            return;
        }
        var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        var changeTracking = ServiceLocator.Current.GetInstance<IChangeTrackingService>();
        var accessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
        var graph = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>().CreateReadAccessor(accessorServices);
        // An id with no matching SideBarPluginModule sets null and so closes the side bar.
        var module = _pluginRepository.GetAllModules().OfType<SideBarPluginModule>()
            .FirstOrDefault(m => m.ModuleId == moduleId);
        // Each call builds a new view model, so selecting the same id twice resets the old
        // instance and installs a new one, because the setter compares instances.
        SideBarModule = module is null
            ? null
            : new PluginSideBarViewModel(module, localeAppComponent, graph, changeTracking);
    }
}
