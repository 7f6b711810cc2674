/*
 * Keeps the project-view module list, the portal view and the solution tree in step with the
 * business and application state machines, the messenger and change-tracking updates. The
 * constructor attaches the instance as a change-tracking observer, subscribes to both state
 * machines and the messenger, and then builds and publishes the navigation view models. Business
 * states decide which module names the module navigation lists, and application states and
 * view-activation messages decide which module is selected and whether the portal or the project
 * view is active. State shared across handlers includes the current device and its type id, the
 * portal flag, the last selected application module and a flag set when a solution has just been
 * created. Module view models are looked up by id in a registry that `ModuleExistsTechMessage`
 * fills.
 */
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Messages;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.Helpers;
using Cyravex.SelectionTool.Program.Navigation.SideBars.ViewModels;
using Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.ViewModel;
using Cyravex.SelectionTool.Program.Navigation.PortalView.ViewModels;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation;

/// <summary>
/// Implements `IObserver` so that change-tracking notifications arrive in `ObserverSubjectUpdated`.
/// All other input arrives through state-machine and messenger callbacks.
/// </summary>
public class NavigationManager : INavigationManager, IObserver
{
    /// <summary>
    /// Registry from module id to view model. `RegisterModule` fills it with `Add`, so a second
    /// registration under the same id throws. Nothing removes entries. The field is readonly and
    /// initialised here, so the null-forgiving uses below never see null.
    /// </summary>
    private readonly Dictionary<string, ViewModelBase>? _modules = new();
    private readonly IMessenger _messenger;
    private readonly IProductApplicationService _productApplicationService;
    private readonly IChangeTrackingService _changeTracking;
    private readonly IProjectNavigationServices _projectNavigationServices;
    private readonly IRegionService _regionService;
    private readonly IKeyboardService _keyboardService;
    private readonly IPopupService _popupService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IPluginRepository _pluginRepository;
    private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;
    private readonly IExtensibleGroupRepository _extensibleGroupRepository;
    private readonly ICustomerSupportService _customerSupportService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IProductService _productService;
    private readonly IStateMachineClientBusiness _businessStateClient;
    /// <summary>
    /// Device whose modules the module navigation currently lists. `CreateNewModules` sets it. It
    /// is cleared on single project selection, on solution close and when a general module is
    /// selected, and later handlers branch on whether it is null.
    /// </summary>
    private Device? _currentDevice;
    /// <summary>
    /// Type id captured together with `_currentDevice`. `IsCurrentDeviceTypeIdChanged` needs both
    /// to be set before it looks at any change.
    /// </summary>
    private string? _currentDeviceTypeId;
    private ModuleNavigationProjectViewModel? _moduleNavigationProjectViewModel;
    /// <summary>
    /// Set to true by `PortalViewActivatedTechMessage` and to false by
    /// `ProjectViewActivatedTechMessage`, both in `OnViewActivatedTechMessage`.
    /// </summary>
    private bool _portalActive;
    private MasterViewModel? _portalAppsView;
    /// <summary>
    /// Last module id seen in an `ApplicationModuleSelectedState`. It is only overwritten and never
    /// reset to null, so once it is set, every later filtered application state publishes an
    /// unselected message for it.
    /// </summary>
    private string? _previousApplicationModule;
    private SolutionNavigationProjectViewModel? _solutionNavigationProjectViewModel;
    /// <summary>
    /// Set when a solution is created and consumed by the next `BusinessWaitingForInputState`.
    /// Selecting the same device again and closing the solution clear it as well.
    /// </summary>
    private bool _solutionWasJustCreated;
    private IStateMachineClientApplication _stateMachineClientApplication;

    public NavigationManager(IMessenger messenger, ISolutionGraph solutionGraph, IProductApplicationService productApplicationService, IChangeTrackingService changeTracking, IProjectNavigationServices projectNavigationServices, IRegionService regionService, IKeyboardService keyboardService, IPopupService popupService, IStateMachineClientBusiness IStateMachineClientBusiness, IStateMachineClientApplication stateMachineClientApplication, IPluginRepository pluginRepository, IPluginGraphAccessorFactory pluginGraphAccessorFactory, IExtensibleGroupRepository extensibleGroupRepository, ICustomerSupportService customerSupportService, ITextAppComponent textAppComponent, IProductService productService)
    {
        _messenger = messenger;
        _solutionGraph = solutionGraph;
        _productApplicationService = productApplicationService;
        _changeTracking = changeTracking;
        _projectNavigationServices = projectNavigationServices;
        _regionService = regionService;
        _keyboardService = keyboardService;
        _popupService = popupService;
        _businessStateClient = IStateMachineClientBusiness;
        _stateMachineClientApplication = stateMachineClientApplication;
        _pluginRepository = pluginRepository;
        _pluginGraphAccessorFactory = pluginGraphAccessorFactory;
        _extensibleGroupRepository = extensibleGroupRepository;
        _customerSupportService = customerSupportService;
        _textAppComponent = textAppComponent;
        _productService = productService;
        // From here on, change-tracking updates call `ObserverSubjectUpdated`. The subscriptions
        // and the view models follow in the next steps.
        _changeTracking.Manager.Attach(this);

        RegistStateMachines();
        RegisterMessages();

        // Builds and publishes the view models only after all subscriptions are in place.
        InitNavigationModules();
    }

    /// <summary>
    /// Filter for the catch-all `OnApplicationStateChanged` subscription. It returns false for the
    /// three loading states and for `ModuleInDialogSelectedState`. `ApplicationModulesLoadedState`
    /// still reaches `OnApplicationModulesLoadedState` through its own typed subscription.
    /// </summary>
    private static Predicate<IState> ApplicationStateFilter
    {
        get
        {
            return state =>
                state is not ApplicationModulesLoadedState &&
                state is not ApplicationLoadingState &&
                state is not ApplicationLoadedState &&
                state is not ModuleInDialogSelectedState;
        }
    }

    /// <summary>
    /// Filter for `OnBusinessStateChanged`. It returns true for exactly the five state types that
    /// handler dispatches on, so other business states never reach it.
    /// </summary>
    private static Predicate<IState> BusinessStateFilter
    {
        get
        {
            return s =>
                s is ProjectsSelectedState ||
                s is DevicesSelectedState ||
                s is BusinessWaitingForInputState ||
                s is SolutionClosedState ||
                s is SolutionCreatedState;
        }
    }

    /// <summary>
    /// Both network configurators share one list. If the module navigation already offers both, the
    /// list is left alone, so switching between the two does not rebuild it. Otherwise the list is
    /// rebuilt with the selected module passed as the fourth argument.
    /// </summary>
    private void CreateNetworkModuleNamesList(ModuleInProjectSelectedState state)
    {
        var moduleNames = new List<string> { "LogicalNetworkConfigurator", "PhysicalNetworkConfigurator" };
        if (_moduleNavigationProjectViewModel!.ModulesAvailable(moduleNames))
        {
            return;
        }

        _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(moduleNames, null, true, state.AppModule);
    }

    /// <summary>
    /// Records the device and its type id before building its module list, because later change
    /// notifications and view activation compare against them. In portal mode it also selects a
    /// portal module for the device.
    /// </summary>
    private void CreateNewModules(Device device)
    {
        _currentDevice = device;
        _currentDeviceTypeId = device.DeviceTypeId;
        var modules = _productApplicationService.GetModules(_currentDevice, _solutionGraph).Select(m => m.ModuleId);
        _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(modules, _currentDevice, false);
        if (IsPortalActive())
        {
            NavigatePortalViewProgramModule(device);
        }
    }

    /// <summary>
    /// Tells whether the rack or slot selected in the business state still exists in the solution
    /// graph after a change. A selected slot also counts as existing when it is gone but its
    /// `Source` is still present. Any state other than rack or slot selection returns true.
    /// </summary>
    private bool DoesSelectedObjectInSelectedStateExist()
    {
        var state = _businessStateClient.GetCurrentState();
        if (state is RackSelectedState rackSelectedState)
        {
            var rack = rackSelectedState.Rack!;
            return _solutionGraph.ExistsIdentifiable(rack);
        }

        if (state is not SlotsSelectedState slotsSelectedState)
        {
            return true;
        }

        var slot = slotsSelectedState.Slot!;
        if (_solutionGraph.ExistsIdentifiable(slot))
        {
            return true;
        }

        if (slot.Source is null)
        {
            return false;
        }

        return _solutionGraph.ExistsIdentifiable(slot.Source);
    }

    /// <summary>
    /// Reverse lookup that compares view models with `==`. When nothing matches, `FirstOrDefault`
    /// returns a default pair whose `Key` is null.
    /// </summary>
    public string? GetModuleName(ViewModelBase appModule)
    {
        ArgumentNullException.ThrowIfNull(appModule);

        return _modules!
            .FirstOrDefault(module => module.Value == appModule)
            .Key;
    }

    /// <summary>
    /// Returns a new list, so callers that change it do not touch the registry.
    /// </summary>
    public List<string> GetModuleNames()
    {
        return _modules!.Keys.ToList();
    }

    /// <summary>
    /// Maps a portal module id to the project-view module that should open when the user switches
    /// to the project view. For example, "WlanDistanceCalculator", "NewDevice" and "Options" all
    /// map to "ProjectDeviceProperties", and "OrderList" maps to itself.
    /// </summary>
    private string GetPartnerProjectApplicationModule(string portalModule)
    {
        var value = new Dictionary<string, string>
        {
            { "PortalStartModule", "ProjectDeviceProperties" },
            { "ProjectDeviceProperties", "ProjectDeviceProperties" },
            { "ModularDeviceConfigurator", "ModularDeviceConfigurator" },
            { "PsuConfigurator", "PsuConfigurator" },
            { "DcUsvConfigurator", "DcUsvConfigurator" },
            { "OtherDeviceConfigurator", "OtherDeviceConfigurator" },
            { "OrderList", "OrderList" },
            { "EquipmentIdentifier", "EquipmentIdentifier" },
            { "ProductSearch", "ProductSearch" },
            { "WlanDistanceCalculator", "ProjectDeviceProperties" },
            { "NewDevice", "ProjectDeviceProperties" },
            { "Options", "ProjectDeviceProperties" },
            { "SidoorConfigurator", "SidoorConfigurator" },
            { "MotionControlCpuAssistant", "MotionControlCpuAssistant" },
            { "SafetyCpuAssistant", "SafetyCpuAssistant" },
            { "SemanticNetConfigurator", "SemanticNetConfigurator" }
        }.GetKeyValue(portalModule);

        // An unmapped id, such as "Projects", is not a key in the table. When the lookup yields
        // null, a warning is logged and "ProjectDeviceProperties" is used.
        if (value is null)
        {
            GLog.Warning(this, new NavigationManagerException("There is no suitable mapping between portal modules and project modules."));
            return "ProjectDeviceProperties";
        }

        return value;
    }

    /// <summary>
    /// A null or empty name throws `ArgumentNullException`, even when it is empty rather than null.
    /// An unregistered name returns null instead of throwing, which lets
    /// `GetVisibleModuleViewModels` drop modules that have no view model.
    /// </summary>
    public ViewModelBase? GetViewModelForModule(string appName)
    {
        if (string.IsNullOrEmpty(appName))
        {
            throw new ArgumentNullException(nameof(appName));
        }

        if (!_modules!.TryGetValue(appName, out var viewModel))
        {
            return null;
        }

        return viewModel;
    }

    /// <summary>
    /// Creates the module navigation, the solution navigation, the portal view and the right
    /// sidebar, and publishes each one under a fixed key so the views can pick it up. The right
    /// sidebar view model is not kept in a field after it is published.
    /// </summary>
    private void InitNavigationModules()
    {
        _moduleNavigationProjectViewModel = new ModuleNavigationProjectViewModel(this, _pluginRepository, _pluginGraphAccessorFactory, _extensibleGroupRepository, _stateMachineClientApplication, _businessStateClient, _keyboardService);
        _messenger.Publish(new NavigationTechMessage(this, _moduleNavigationProjectViewModel, "ModuleNavigationViewModel"));

        _solutionNavigationProjectViewModel = new SolutionNavigationProjectViewModel(_projectNavigationServices, _keyboardService, _popupService, _solutionGraph, _changeTracking, _messenger, _businessStateClient);
        _messenger.Publish(new NavigationTechMessage(this, _solutionNavigationProjectViewModel, "SolutionNavigationViewModel"));
        _portalAppsView = new MasterViewModel(this, _popupService, _customerSupportService, _textAppComponent);
        _messenger.Publish(new NavigationTechMessage(this, _portalAppsView, "PortalView"));
        
        var rightSideBar = new RightSideBarViewModel(_regionService, this);
        _messenger.Publish(new NavigationTechMessage(this, rightSideBar, "RightSideBar"));
    }

    /// <summary>
    /// Expects the sender to be a list of change records, each a sequence whose first element is
    /// the changed object. It returns true when any record's first element is a `Connection`. A
    /// sender of any other type counts as no connection change.
    /// </summary>
    private static bool IsConnectionChanged(object? sender)
    {
        if (sender is not List<IEnumerable<object?>> changeEvents)
        {
            return false;
        }

        var changeItems = from change in changeEvents
            select change.ToList();

        return changeItems.Any(list => list[0] is Connection);
    }

    /// <summary>
    /// Compares the selected device with `_currentDevice` using `==`.
    /// `OnChangedToDevicesSelectedState` compares by `Id` instead.
    /// </summary>
    private bool IsCurrentDeviceSelected()
    {
        if (_businessStateClient.GetCurrentState() is not DevicesSelectedState deviceSelected)
        {
            return false;
        }

        return deviceSelected.Device == _currentDevice;
    }

    /// <summary>
    /// Returns true only when a change record for the current device has a
    /// `NotifyCollectionChangedEventArgs` in its second position, with action `Replace` and a new
    /// item keyed "DeviceType". For example, the record [currentDevice, Replace with ("DeviceType",
    /// x)] yields true. An `Add` of the same key, or a change to another device, yields false.
    /// </summary>
    private bool IsCurrentDeviceTypeIdChanged(object? sender)
    {
        if (_currentDevice is null || string.IsNullOrEmpty(_currentDeviceTypeId))
        {
            return false;
        }

        if (sender is not List<IEnumerable<object?>> changeEvents)
        {
            return false;
        }

        foreach (var changeItem in changeEvents.Select(c => c.ToList()))
        {
            if (changeItem[0] is not Device device || device != _currentDevice)
            {
                continue;
            }

            if (changeItem[1] is not NotifyCollectionChangedEventArgs eventArgs || eventArgs.NewItems is null)
            {
                continue;
            }

            // NewItems is iterated as key/value pairs, so the change source must put
            // KeyValuePair<string, object?> entries in it.
            foreach (KeyValuePair<string, object?> keyValue in eventArgs.NewItems)
            {
                if (keyValue.Key != "DeviceType")
                {
                    continue;
                }

                // Only a replacement counts. Adding or removing the "DeviceType" entry is skipped.
                if (eventArgs.Action != NotifyCollectionChangedAction.Replace)
                {
                    continue;
                }

                return true;
            }
        }

        return false;
    }

    public bool IsPortalActive()
    {
        return _portalActive;
    }

    /// <summary>
    /// Dalrilin devices open "DalrilinConfigurator" and other devices "ProjectDeviceProperties". If the
    /// device's visible modules don't include that choice, the first visible one is used instead.
    /// With no visible modules the default stays.
    /// </summary>
    private void NavigatePortalViewProgramModule(Device device)
    {
        var portalModuleName = "ProjectDeviceProperties";
        if (DeviceTypes.Dalrilin.All.Contains(device.DeviceTypeId))
        {
            portalModuleName = "DalrilinConfigurator";
        }

        var myProductModules = _productApplicationService.GetModules(device, _solutionGraph).Select(m => m.ModuleId);
        // Removes the modules that `ProgramModuleHelper` treats as hidden for this device, so the
        // portal never opens one of them.
        var filteredProductModules = ProgramModuleHelper.FilterHideableProgramModules(this, device, myProductModules).ToList();
        // For example, a non-Dalrilin device whose visible modules are
        // ["ModularDeviceConfigurator", "OrderList"] does not offer "ProjectDeviceProperties", so
        // "ModularDeviceConfigurator" is chosen.
        if (filteredProductModules.Any() && !filteredProductModules.Contains(portalModuleName))
        {
            portalModuleName = filteredProductModules.First();
        }
        var message = new PortalModuleSelectedTechMessage(this, portalModuleName);
        // The choice is sent straight to the application state machine rather than published on
        // the messenger.
        _stateMachineClientApplication.Process(message);
    }

    public void ObserverSubjectUpdated(object? sender, object? arg)
    {
        // A device type change is checked first. If another object is selected, the device is
        // selected again, and its module list is then rebuilt for the new type, because the old
        // list may no longer fit.
        if (IsCurrentDeviceTypeIdChanged(sender))
        {
            if (!IsCurrentDeviceSelected())
            {
                _businessStateClient.SelectDevice(_currentDevice!);
            }
            CreateNewModules(_currentDevice!);
            return;
        }

        // If the selected rack or slot was removed, the selection falls back to the current
        // device, or is cleared when there is none, and no further handling is done for this
        // update.
        if (!DoesSelectedObjectInSelectedStateExist())
        {
            if (_currentDevice is null)
            {
                _businessStateClient.ClearSelection();
                return;
            }

            _businessStateClient.SelectDevice(_currentDevice);
            return;
        }

        // A connection change refreshes the connection tab in whichever view is showing: the
        // module navigation when it is active, otherwise the portal view. This needs a selected
        // device.
        if (IsConnectionChanged(sender))
        {
            var device = _businessStateClient.GetSelectedDevice();
            if (device is null)
            {
                return;
            }

            if (_moduleNavigationProjectViewModel!.IsActive)
            {
                _moduleNavigationProjectViewModel.UpdateConnectionTab();
            }
            else
            {
                _portalAppsView!.UpdateConnectionTab();
            }
        }
        else if (_businessStateClient.GetSelectedDevice() is not null)
        {
            // Any other change with a selected device may change which hideable modules apply, so
            // module visibility is recomputed.
            ShowOrHideModules();
        }
    }

    private void OnApplicationModulesLoadedState(ApplicationModulesLoadedState state)
    {
        // The portal view is initialised only once the application modules have loaded.
        _portalAppsView!.Initialize();
    }

    private void OnApplicationStateChanged(IState? state)
    {
        // Tells listeners that the module chosen before this state change is no longer selected.
        if (_previousApplicationModule is not null)
        {
            _messenger.Publish(new AppModuleUnselectedTechMessage(this, _previousApplicationModule));
        }

        if (state is ApplicationModuleSelectedState appModuleState)
        {
            _previousApplicationModule = (state as ApplicationModuleSelectedState)!.AppModule;
            // Selecting a general module drops `_currentDevice`. A later switch to the project
            // view then picks the mapped module by name instead of from the device's modules.
            if (IsGeneralModule(appModuleState))
            {
                _currentDevice = null;
            }
        }
    }

    /// <summary>
    /// A module is general when it is a `GeneralPluginModule`, a sub-module of one, or one of the
    /// nine fixed ids below. These nine ids are the same ones `OnModuleInProjectSelectedState`
    /// builds dedicated lists for.
    /// </summary>
    private bool IsGeneralModule(ApplicationModuleSelectedState state)
    {
        var appModule = state.AppModule;
        var generalPluginModule = _pluginRepository.GetAllModules().OfType<GeneralPluginModule>().ToList();
        if (generalPluginModule.Any(p => p.GetId() == appModule) || generalPluginModule.SelectMany(m => m.SubModules).Any(m => m.GetId() == appModule))
        {
            return true;
        }

        switch (appModule)
        {
            case "OrderList":
            case "NewDevice":
            case "EquipmentIdentifier":
            case "ProductSearch":
            case "Options":
            case "LogicalNetworkConfigurator":
            case "PhysicalNetworkConfigurator":
            case "Dc24VoltConfigurator":
            case "ExportTasks":
                return true;
            default:
                return false;
        }
    }

    private void OnBusinessStateChanged(IState state)
    {
        // A project selection returns early. The remaining states are checked with independent
        // `if` statements.
        if (state is ProjectsSelectedState projectSelected)
        {
            OnChangedToProjectsSelectedState(state as ProjectsSelectedState);
            return;
        }

        if (state is DevicesSelectedState)
        {
            OnChangedToDevicesSelectedState();
        }

        if (state is SolutionCreatedState)
        {
            OnChangedToSolutionCreatedState();
        }

        if (state is BusinessWaitingForInputState)
        {
            OnChangedToBusinessWaitingForInputState();
        }

        if (state is SolutionClosedState)
        {
            OnChangedToSolutionClosedState();
        }
    }

    /// <summary>
    /// Clears the module list whenever the business state is waiting for input. Right after a
    /// solution is created, with the project view active, the tree is refreshed and its first
    /// project selected.
    /// </summary>
    private void OnChangedToBusinessWaitingForInputState()
    {
        _moduleNavigationProjectViewModel!.Reset();

        if (_solutionWasJustCreated && _moduleNavigationProjectViewModel!.IsActive)
        {
            _solutionNavigationProjectViewModel!.Refresh();
            _solutionNavigationProjectViewModel.Tree.SelectFirstProject();
        }

        // Cleared unconditionally, so only the first waiting state after a solution is created
        // triggers the tree selection.
        _solutionWasJustCreated = false;
    }

    private void OnChangedToDevicesSelectedState()
    {
        var device = _businessStateClient.GetSelectedDevice();
        // The list is rebuilt only when there is no current device or the selected device has a
        // different `Id`. Selecting the same device again keeps the list and only clears the
        // solution-created flag.
        if (_currentDevice is null || device.Id != _currentDevice.Id)
        {
            CreateNewModules(device);
            return;
        }
        _solutionWasJustCreated = false;
    }

    private void OnChangedToProjectsSelectedState(ProjectsSelectedState? projectSelected)
    {
        // Multiple selection leaves the module list as it was.
        if (!projectSelected!.IsSingleSelection)
        {
            return;
        }

        // A project selection has no device, so device-based choices later, such as in
        // `OnViewActivatedTechMessage`, use the module name path.
        _currentDevice = null;

        var moduleNames = new List<string>();
        // An extensible group with a known type lists its group type's program modules followed by
        // the product modules for the group. A group without a type, and any other project, lists
        // only "ProjectDeviceProperties".
        if (projectSelected.Project is ExtensibleGroup group)
        {
            var groupType = _extensibleGroupRepository.GetGroupType(group);
            if (groupType is not null)
            {
                moduleNames.AddRange(groupType.ProgramModules.Concat(_productApplicationService.GetModules(group, _solutionGraph)).Select(m => m.GetId())!);
            }
            else
            {
                moduleNames.Add("ProjectDeviceProperties");
            }
        }
        else
        {
            moduleNames.Add("ProjectDeviceProperties");
        }

        // A solution gets "GlobalSettings" in addition. For example, a solution that is not an
        // `ExtensibleGroup` yields ["ProjectDeviceProperties", "GlobalSettings"].
        if (projectSelected.Project is Solution)
        {
            moduleNames.Add("GlobalSettings");
        }

        _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(moduleNames, projectSelected.Project);
        if (!_portalActive)
        {
            return;
        }

        // In portal mode, the portal also switches to its "Projects" module.
        _stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this, "Projects"));
    }

    private void OnChangedToSolutionClosedState()
    {
        // No device survives a closed solution. The module list is reset and the tree is refreshed
        // to the empty state.
        _currentDevice = null;

        _moduleNavigationProjectViewModel!.Reset();
        _solutionNavigationProjectViewModel!.Refresh();
        _solutionWasJustCreated = false;
    }

    private void OnChangedToSolutionCreatedState()
    {
        _solutionNavigationProjectViewModel!.Refresh();
        // The flag lets the next waiting-for-input state select the first project of the new
        // solution.
        _solutionWasJustCreated = true;
    }

    private void OnDeviceCreatedMessage(IdentifiableMessage message)
    {
        if (message is not DevicesCreatedMessage devicesCreated)
        {
            return;
        }

        // A new device normally selects the first module. A created Dalrilin device prefers
        // "DalrilinConfigurator" when the list offers it. Only the first created device is
        // considered.
        var selectedModule = _moduleNavigationProjectViewModel!.ModuleItems.FirstOrDefault();
        var createdDeviceTypeId = devicesCreated.Devices!.FirstOrDefault()?.DeviceTypeId;
        if (DeviceTypes.Dalrilin.All.Contains(createdDeviceTypeId))
        {
            var selectDalrilin = _moduleNavigationProjectViewModel!.ModuleItems
                              .OfType<ModuleViewModelBase>()
                              .FirstOrDefault(m => m.ModuleNameId == "DalrilinConfigurator");
            if (selectDalrilin is not null)
            {
                selectedModule = selectDalrilin;
            }
        }

        // With an empty module list, nothing is selected and the current selection stays.
        if (selectedModule is not null)
        {
            _moduleNavigationProjectViewModel!.SelectedModule = selectedModule;
        }
    }

    /// <summary>
    /// Registers a module announced on the messenger. A view model that is not a `ViewModelBase`
    /// becomes null, and `RegisterModule` then throws `ArgumentNullException`. A module id that is
    /// already registered throws from `Dictionary.Add`.
    /// </summary>
    private void OnModuleExistsTechMessage(ModuleExistsTechMessage? message)
    {
        if (message is null || message.Module is null)
        {
            return;
        }

        RegisterModule(message.Module.ModuleId!, message.Module.ViewModel as ViewModelBase);
    }

    /// <summary>
    /// Builds the module list for modules that are not tied to a device. The plugin repository is
    /// consulted first, and the fixed ids come after it. Most branches clear the business selection
    /// unless it is already waiting for input, while "NewDevice" and "Options" keep it. Each list
    /// is built without a project or device, passing true as the third argument.
    /// </summary>
    private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
    {
        if (state == null)
        {
            return;
        }
        
        var appModule = _pluginRepository.GetProgramModule(state.AppModule);
        // A general plugin module lists all of its sub-modules.
        if (appModule is GeneralPluginModule g)
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }
            var moduleNames = g.SubModules.Select(m => m.GetId()).ToList();
            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(moduleNames!, null, true);
        }
        else if (appModule is PluginSubModule pluginSubModule)
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }
            // The owning general module is the first one whose sub-modules contain this id. Its
            // siblings are listed, and the selected sub-module is passed as the fourth argument.
            // Without an owner, nothing is rebuilt, although the selection has already been
            // cleared.
            var general = _pluginRepository.GetAllModules().OfType<GeneralPluginModule>().FirstOrDefault(m => m.SubModules.Any(s => s.GetId() == pluginSubModule.GetId()));
            if (general is null)
            {
                return;
            }
            var moduleNames = general.SubModules.Select(m => m.GetId()).ToList();
            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(moduleNames!, null, true, pluginSubModule.GetId()!);
        }
        else if (state.AppModule == "ProductSearch")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "ProductSearch"
                                                                        },
                                                                        null, true);
        }
        else if (state.AppModule == "NewDevice")
        {
            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "NewDevice"
                                                                        },
                                                                        null, true);
        }
        else if (state.AppModule == "Options")
        {
            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "Options"
                                                                        },
                                                                        null, true);
        }
        else if (state.AppModule == "OrderList")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "OrderList"
                                                                        },
                                                                        null, true);
        }
        else if (state.AppModule == "EquipmentIdentifier")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "EquipmentIdentifier"
                                                                        },
                                                                        null, true);
        }
        else if (state.AppModule == "LogicalNetworkConfigurator"
              || state.AppModule == "PhysicalNetworkConfigurator")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            CreateNetworkModuleNamesList(state);
        }
        else if (state.AppModule == "Dc24VoltConfigurator")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "Dc24VoltConfigurator"
                                                                        },
                                                                        null, true, state.AppModule);
        }
        else if (state.AppModule == "ExportTasks")
        {
            if (_businessStateClient.GetCurrentState() is not BusinessWaitingForInputState)
            {
                _businessStateClient.ClearSelection();
            }

            _moduleNavigationProjectViewModel!.CreateNewModuleNamesList(
                                                                        new[]
                                                                        {
                                                                            "ExportTasks"
                                                                        },
                                                                        null, true);
        }
    }

    private void OnSelectSideBarMessage(SelectSideBarModuleMessage message)
    {
        // Left sidebar: the portal view is always told which module was chosen, and the project
        // tree only when the project view is active.
        if (message.Location == SideBarLocation.Left)
        {
            _portalAppsView!.SelectSideBarModule(message.ModuleId!);
            if (!_portalActive)
            {
                _solutionNavigationProjectViewModel!.SelectSideBarModule(message.ModuleId!);
            }

            // When nothing is selected, the solution is selected as a project, so the project
            // modules appear alongside the sidebar module.
            if (_businessStateClient.GetCurrentState() is BusinessWaitingForInputState)
            {
                var solution = _solutionGraph.GetSolution();
                if (solution is not null)
                {
                    _businessStateClient.SelectProject(solution);
                }
            }
        }
        else if (message.Location == SideBarLocation.Right)
        {
            // Right sidebar in portal mode: publishing `ProjectViewActivatedTechMessage` runs
            // `OnViewActivatedTechMessage`, which switches to the project view before the module
            // is shown in the "RightSideBar" region. Any other location is ignored.
            if (_portalActive)
            {
                _messenger.Publish(new ProjectViewActivatedTechMessage(this));
            }

            _regionService.ShowModule(message.ModuleId!, "RightSideBar");
        }
    }

    /// <summary>
    /// Validates the created-solution message and then refreshes the solution tree. Each invalid
    /// case throws `NavigationManagerException`.
    /// </summary>
    private void OnSolutionCreatedMessage(IdentifiableMessage message)
    {
        if (message is null)
        {
            throw new NavigationManagerException("message is null");
        }

        if (message is not SolutionCreatedMessage solutionCreated)
        {
            throw new NavigationManagerException("message has not the type SolutionCreatedMessage.");
        }

        if (solutionCreated.Solution is null)
        {
            throw new NavigationManagerException("solution in message is null.");
        }

        _solutionNavigationProjectViewModel!.Refresh();
    }

    private void OnViewActivatedTechMessage(ViewActivatedTechMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        // Switching to the portal only deactivates the module navigation and sets the flag.
        // Everything below handles the switch to the project view.
        if (message is PortalViewActivatedTechMessage)
        {
            _moduleNavigationProjectViewModel!.Deactivate();
            _portalActive = true;
            return;
        }

        if (_stateMachineClientApplication.GetCurrentState() is not ApplicationState currentState)
        {
            throw new NavigationManagerException("Current application state is null.");
        }

        string? applicationModule = null;
        if (currentState is ApplicationModuleSelectedState appModuleState)
        {
            applicationModule = appModuleState.AppModule;
        }

        _portalActive = false;

        _moduleNavigationProjectViewModel!.Activate();

        // The view is activated, but no module is selected when the business state machine has
        // reached its final state.
        if (_businessStateClient.GetCurrentState() is FinalState)
        {
            return;
        }

        // Right after the application has loaded, the project view starts a new file instead of
        // mapping a portal module.
        if (currentState is ApplicationLoadedState)
        {
            new FileNewCommand().Execute(null);
        }
        else if (applicationModule is not null)
        {
            var projectAppModule = GetPartnerProjectApplicationModule(applicationModule);
            // If the mapped module is "ProjectDeviceProperties" and no project is selected, the
            // solution tree is opened and the solution is selected. The matching module then
            // follows from the resulting project selection, so nothing is selected here.
            if (projectAppModule == "ProjectDeviceProperties" && _businessStateClient.GetSelectedProject() is null)
            {
                _messenger.Publish(new SelectSideBarModuleMessage(this, "SolutionNavigationTree", SideBarLocation.Left));
                _businessStateClient.SelectProject(_solutionGraph.GetSolution()!);
                return;
            }

            if (_currentDevice is null)
            {
                // Without a device, the mapped module is selected by name. An unregistered name
                // selects null. A registered view model that is not a `ModuleViewModelBase` makes
                // the cast throw.
                _moduleNavigationProjectViewModel!.SelectedModule = (ModuleViewModelBase?)GetViewModelForModule(projectAppModule);
            }
            else
            {
                var myDeviceModules = _productApplicationService.GetModules(_currentDevice, _solutionGraph).Select(m => m.ModuleId).ToList();

                // With a device, the portal's own module id is looked up, not the mapped one, and
                // the device's first module is the fallback. For example, device modules
                // ["PsuConfigurator", "OrderList"] with portal module "OrderList" select
                // "OrderList". Portal module "Options" would select "PsuConfigurator".
                var moduleName = myDeviceModules.FirstOrDefault(m => m == applicationModule);
                moduleName ??= myDeviceModules.FirstOrDefault();

                if (moduleName == null)
                {
                    return;
                }

                _moduleNavigationProjectViewModel!.SelectedModule = (ModuleViewModelBase?)GetViewModelForModule(moduleName);
            }
            // Runs after either path has set the selected module, so the module navigation
            // reflects the new selection.
            _moduleNavigationProjectViewModel.Refresh();
        }
    }

    private void RegisterMessages()
    {
        // Both activation messages go to one handler, which tells them apart by type.
        _messenger.Subscribe<ProjectViewActivatedTechMessage>(OnViewActivatedTechMessage);
        _messenger.Subscribe<PortalViewActivatedTechMessage>(OnViewActivatedTechMessage);
        // `IdentifiableMessage` is subscribed twice, and each subscription's filter lets only its
        // own message type through.
        _messenger.Subscribe<IdentifiableMessage>(OnSolutionCreatedMessage, message => message is SolutionCreatedMessage);
        _messenger.Subscribe<ModuleExistsTechMessage>(OnModuleExistsTechMessage);
        _messenger.Subscribe<IdentifiableMessage>(OnDeviceCreatedMessage, message => message is DevicesCreatedMessage);
        _messenger.Subscribe<SelectSideBarModuleMessage>(OnSelectSideBarMessage);
        _messenger.Subscribe<FileOpenTechMessage>(OnFileOpenTechMessage);
        _messenger.Subscribe<FileNewTechMessage>(OnFileNewTechMessage);
    }

    private void OnFileNewTechMessage(FileNewTechMessage message)
    {
        // In the project view, a new file opens the solution tree in the left sidebar. In the
        // portal, nothing happens here.
        if (!_portalActive)
        {
            _messenger.Publish(new SelectSideBarModuleMessage(this, "SolutionNavigationTree", SideBarLocation.Left));
        }
    }

    private void OnFileOpenTechMessage(FileOpenTechMessage message)
    {
        // An opened file shows the solution tree in the project view. In the portal, it sends the
        // portal to "Projects", published on the messenger rather than processed by the state
        // machine.
        if (!_portalActive)
        {
            _messenger.Publish(new SelectSideBarModuleMessage(this, "SolutionNavigationTree", SideBarLocation.Left));
        } 
        else
        {
            _messenger.Publish(new PortalModuleSelectedTechMessage(this, "Projects"));
        }
    }

    /// <summary>
    /// A null or empty name throws `ArgumentNullException`, as does a null view model. A duplicate
    /// name throws `ArgumentException` from `Dictionary.Add`. Registrations last for the lifetime
    /// of this instance.
    /// </summary>
    public void RegisterModule(string appName, ViewModelBase? appModule)
    {
        if (string.IsNullOrEmpty(appName))
        {
            throw new ArgumentNullException(nameof(appName));
        }

        ArgumentNullException.ThrowIfNull(appModule);

        _modules!.Add(appName, appModule);
    }

    private void RegistStateMachines()
    {
        // Two catch-all subscriptions, each narrowed by its filter, are followed by typed
        // subscriptions for the states that need their own handlers.
        _businessStateClient.Subscribe(OnBusinessStateChanged, BusinessStateFilter);
        _stateMachineClientApplication.Subscribe(OnApplicationStateChanged, ApplicationStateFilter);

        //Subscribe to the states (actions) of a State Machine
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState);
        _stateMachineClientApplication.Subscribe<ApplicationModulesLoadedState>(OnApplicationModulesLoadedState);
    }

    private void ShowOrHideModules()
    {
        // The same visible list is pushed to the module navigation and to the portal view, so both
        // show the same modules.
        var visibleModuleItems = GetVisibleModuleViewModels();

        _moduleNavigationProjectViewModel!.UpdateVisibleModules(visibleModuleItems);
        _portalAppsView!.UpdateVisibleModules(visibleModuleItems);
    }

    private IList<ModuleViewModelBase> GetVisibleModuleViewModels()
    {
        // Called only from `ObserverSubjectUpdated` after a selected device has been confirmed, so
        // the null-forgiving operator holds on that path.
        var selectedDevice = _businessStateClient.GetSelectedDevice()!;
        var allProductModules = _productApplicationService.GetModules(selectedDevice, _solutionGraph).Select(m => m.ModuleId);
        var myApplication = allProductModules.Select(GetViewModelForModule).OfType<ModuleViewModelBase>().ToList();
        // Hideable modules are dropped when they report themselves invisible for the selected
        // device. Modules without a registered view model are dropped too.
        var hideableApplications = myApplication.Where(module => module is IHideableModule hideable && !hideable.IsModuleVisible(selectedDevice));
        // `Except` is a set difference, so any duplicate view models in `myApplication` also
        // appear only once in the result.
        var visibleApplications = myApplication.Except(hideableApplications).ToList();
        return visibleApplications;
    }
}
