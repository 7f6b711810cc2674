/*
 * View model for the module tabs of the selected project item. It builds ModuleItems from module
 * names through the navigation manager, removes hidden modules, and picks a selected module either
 * from a device-type preference or from a plugin selection strategy. Selection moves both ways
 * with the application state machine. Setting SelectedModule while active sends a
 * ProjectModuleSelectedTechMessage, and the ModuleInProjectSelectedState callback sets the
 * selection from outside. The _stateChangedFromOutside flag makes the callback ignore any state
 * that arrives during its own message. ModulesManager keeps a copy of the selection so that
 * UpdateVisibleModules can restore it.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.Helpers;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation.ViewModel
{
    [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "<Pending>")]
    internal class ModuleNavigationProjectViewModel : ViewModelBase
    {
        #region Constructors

        public ModuleNavigationProjectViewModel(
            INavigationManager navigationManager,
            IPluginRepository pluginRepository,
            IPluginGraphAccessorFactory pluginGraphAccessorFactory,
            IExtensibleGroupRepository extensibleGroupRepository,
            IStateMachineClientApplication stateMachineClientApplication,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IKeyboardService keyboardService)
        {
            _navigationManager = navigationManager;
            _stateMachineClientApplication = stateMachineClientApplication;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _keyboardService = keyboardService;

            _pluginRepository = pluginRepository;
            _extensibleGroupRepository = extensibleGroupRepository;
            _pluginGraphAccessorFactory = pluginGraphAccessorFactory;

            _moduleManager = new ModulesManager();

            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set only by Activate and Deactivate. While false, selection changes are not reported to
        /// the state machine.
        /// </summary>
        public bool IsActive { get; private set; }

        public ObservableCollection<ModuleViewModelBase> ModuleItems
        {
            // Created lazily, so after the property is set to null the next read returns a new
            // empty collection.
            get => _moduleItems ?? (_moduleItems = new ObservableCollection<ModuleViewModelBase>());
            set
            {
                _moduleItems = value;
                OnPropertyChanged("ModuleItems");
            }
        }

        public ModuleViewModelBase SelectedModule
        {
            get => _selectedModule;
            set
            {
                // The selection is recorded in ModulesManager even when it is null or the view
                // model is inactive.
                _selectedModule = value;

                _moduleManager.SelectionChanged(_selectedModule);

                if (_selectedModule != null && IsActive)
                {
                    // The flag is false only for the duration of Process. A
                    // ModuleInProjectSelectedState callback raised within that call is ignored
                    // instead of setting the selection a second time.
                    _stateChangedFromOutside = false;
                    _stateMachineClientApplication.Process(
                        new ProjectModuleSelectedTechMessage(this, _selectedModule.ModuleNameId));
                    _stateChangedFromOutside = true;
                }

                RaisePropertyChanged(nameof(SelectedModule));
            }
        }

        public bool VisibilityModules
        {
            get => _visibilityModules;
            set
            {
                _visibilityModules = value;
                OnPropertyChanged("VisibilityModules");
            }
        }

        #endregion Properties

        public virtual void Activate()
        {
            IsActive = true;
        }

        /// <summary>
        /// Rebuilds the tab list for an item. Names without a ModuleViewModelBase view model are
        /// dropped by OfType, and modules hidden for the item are removed.
        /// </summary>
        public void CreateNewModuleNamesList(IEnumerable<string> moduleNames, Identifiable selectedBusinessItem, bool onlyGuiRefresh = false, string? moduleToSelect = null)
        {
            VisibilityModules = true;

            // Captured before the list is cleared, so the selection strategy can still take the
            // previous module into account.
            var oldModule = SelectedModule;
            var newModules = moduleNames
                .Select(_navigationManager.GetViewModelForModule)
                .OfType<ModuleViewModelBase>()
                .ToList();

            newModules.RemoveAll(module => module is IHideableModule hideableModule && !hideableModule.IsModuleVisible(selectedBusinessItem));

#pragma warning disable IDE0031
            if (_keyboardService != null)
            {
                _keyboardService.ClearFocus();
            }
#pragma warning restore IDE0031

            ModuleItems.Clear();
            // Goes through the setter, so bound views see a change notification before the new
            // collection is assigned.
            ModuleItems = null!;

            // A GUI-only refresh writes the backing fields directly. It therefore sends no state
            // message and leaves ModulesManager unchanged. The selection is either the named
            // module's view model, which is not checked against the list, or the first module.
            if (onlyGuiRefresh)
            {
                _moduleItems = new ObservableCollection<ModuleViewModelBase>(newModules);
                _selectedModule = moduleToSelect == null ? newModules.FirstOrDefault() : (ModuleViewModelBase?)_navigationManager.GetViewModelForModule(moduleToSelect);
                RaisePropertyChanged("ModuleItems");
                RaisePropertyChanged("SelectedModule");
                return;
            }
            ModuleItems = new ObservableCollection<ModuleViewModelBase>(newModules);
            SelectedModule = GetModuleToSelect(ModuleItems, oldModule, selectedBusinessItem);
        }

        public virtual void Deactivate()
        {
            IsActive = false;
        }

        #region Methods

        private ModuleViewModelBase GetModuleItemsViewModel(string appModuleId)
        {
            return ModuleItems.FirstOrDefault(config => config.ModuleNameId == appModuleId)
                   ?? ModuleItems.FirstOrDefault()!;
        }

        /// <summary>
        /// Device types with a preferred configurator are checked first, in this order. A
        /// non-device item makes device null, and every check then returns false. After that the
        /// item's selection strategy chooses, and any unmatched outcome falls back to the first
        /// module.
        /// </summary>
        private ModuleViewModelBase GetModuleToSelect(ICollection<ModuleViewModelBase> moduleItems, ModuleViewModelBase? oldModule, Identifiable selectedBusinessItem)
        {
            var device = selectedBusinessItem as Device;

            if (IsDalrilinDevice(device!))
            {
                return TryGetPreferredAppModule(moduleItems, "DalrilinConfigurator");
            }

            if (IsDcUpsDevice(device!))
            {
                return TryGetPreferredAppModule(moduleItems, "DcUsvConfigurator");
            }

            if (IsPowerSupplyDevice(device!))
            {
                return TryGetPreferredAppModule(moduleItems, "PsuConfigurator");
            }

            if (IsIndustrialThinClient(device!))
            {
                return TryGetPreferredAppModule(ModuleItems, "PanelControlConfigurator");
            }

            // Modules unknown to the plugin repository get a ProgramModule built from their id
            // alone, so the strategy still sees every tab.
            var programModules = moduleItems
                .Select(m => _pluginRepository.GetProgramModule(m.ModuleNameId) ?? new ProgramModule(m.ModuleNameId))
                .ToList();

            var strategy = GetSelectionStrategy(selectedBusinessItem);
            // Items without a plugin strategy use the default strategy.
            strategy ??= ModuleSelectionStrategies.Default;

            var selectedAccessor = _pluginGraphAccessorFactory.CreateAccessor(selectedBusinessItem);
            // The strategy receives the item's own accessor and the accessor of the selected
            // device, or of the project when no device is selected.
            var rootAccessor = GetSelectedBusinessObjectAccessor();

            var oldProgramModule = oldModule == null
                ? null
                : _pluginRepository.GetProgramModule(oldModule.ModuleNameId)
                  ?? new ProgramModule(oldModule.ModuleNameId, oldModule.Category);

            var result = strategy.Select(selectedAccessor, rootAccessor, oldProgramModule, programModules);

            if (result == null)
            {
                return moduleItems.FirstOrDefault()!;
            }

            // If the strategy returns an id that is not in the list, the first module is used;
            // with an empty list the result is null.
            var moduleIdToSelect = result.ModuleId;
            return moduleItems.FirstOrDefault(it => it.ModuleNameId == moduleIdToSelect)
                   ?? moduleItems.FirstOrDefault()!;
        }

        private bool IsPowerSupplyDevice(Device device)
        {
            return device != null && DeviceTypes.PowerSupplies.All.Contains(device.ProductType);
        }

        private bool IsDcUpsDevice(Device device)
        {
            // Matches a single product type exactly, unlike the set lookups used by the other
            // checks.
            return device != null && device.ProductType == "SitopSystem";
        }

        private bool IsDalrilinDevice(Device device)
        {
            return device != null && DeviceTypes.Dalrilin.All.Contains(device.ProductType);
        }

        private static bool IsIndustrialThinClient(Device device)
        {
            return device != null && DeviceTypes.Ipc.All.Contains(device.ProductType);
        }

        /// <summary>
        /// Falls back to the first module when the preferred one is not in the list.
        /// </summary>
        private ModuleViewModelBase TryGetPreferredAppModule(ICollection<ModuleViewModelBase> appModules, string appModuleName)
        {
            return appModules.FirstOrDefault(item => item.ModuleNameId == appModuleName) ?? appModules.FirstOrDefault()!;
        }

        private IReadOnlyAccessor GetSelectedBusinessObjectAccessor()
        {
            Identifiable? rootNode = _stateMachineClientBusiness.GetSelectedDevice();
            rootNode ??= _stateMachineClientBusiness.GetSelectedProject();

            return _pluginGraphAccessorFactory.CreateAccessor(rootNode!);
        }

        /// <summary>
        /// Devices take their strategy from their plugin device type and extensible groups from
        /// their group type. Any other item, or a type without a strategy, yields null.
        /// </summary>
        private IModuleSelectionStrategy? GetSelectionStrategy(Identifiable identifiable)
        {
            if (identifiable is Device device)
            {
                return _pluginRepository.GetPluginDeviceType(device.DeviceTypeId)?.SelectionStrategy;
            }

            if (identifiable is ExtensibleGroup extensibleGroup)
            {
                return _extensibleGroupRepository.GetGroupType(extensibleGroup)?.SelectionStrategy;
            }

            return null;
        }

        /// <summary>
        /// True only when the module names match the given names in the same order, so the same
        /// names in a different order return false.
        /// </summary>
        public bool ModulesAvailable(IEnumerable<string> moduleNames)
        {
            return ModuleItems.Select(module => _navigationManager.GetModuleName(module)).SequenceEqual(moduleNames);
        }

        /// <summary>
        /// Writes the field instead of using the setter, so the selection from the state machine is
        /// not sent back as a new message.
        /// </summary>
        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            if (_stateChangedFromOutside)
            {
                var appModule = state.AppModule;
                var viewmodel = _navigationManager.GetViewModelForModule(appModule);
                _selectedModule = (ModuleViewModelBase)viewmodel;

                _moduleManager.SelectionChanged(_selectedModule);

                OnPropertyChanged("ModuleItems");
                OnPropertyChanged("SelectedModule");
            }
        }

        [SuppressMessage(
            "Maintainability",
            "CA1506:Avoid excessive class coupling",
            Justification = "PROJURA-10774")]
        public override void Refresh()
        {
            base.Refresh();

            // Does nothing when there are no tabs or when the current state is not a module
            // selection.
            if (!ModuleItems.Any())
            {
                return;
            }

            var current = _stateMachineClientApplication.GetCurrentState() as ModuleInProjectSelectedState;

            if (null == current)
            {
                return;
            }

            var currentAppModule = current.AppModule;
            // Goes through the setter, so an active view model reports the selection again; an
            // unknown module falls back to the first tab.
            SelectedModule = GetModuleItemsViewModel(currentAppModule);
        }

        public override void Reset()
        {
            ModuleItems.Clear();
            // A null selection sends no message because the setter requires a non-null module.
            SelectedModule = null!;
            VisibilityModules = false;

            OnPropertyChanged("ModuleItems");
        }

        public void UpdateConnectionTab()
        {
            var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            var selectedDevice = _stateMachineClientBusiness.GetSelectedDevice();

            // The GeneralConnections tab is shown only while the selected device has at least one
            // incoming or outgoing connection.
            if (graph.GetDirectIncomingConnections(selectedDevice).Any() ||
                graph.GetDirectOutgoingConnections(selectedDevice).Any())
            {
                // Prevents a duplicate tab; otherwise the tab is appended at the end.
                if (ModuleItems.Any(config => config.ModuleNameId == "GeneralConnections"))
                {
                    return;
                }

                var generalConnection = _navigationManager.GetViewModelForModule("GeneralConnections") as ModuleViewModelBase;

                if (generalConnection == null)
                {
                    throw new NavigationManagerException("No general connection module found.");
                }

                ModuleItems.Add(generalConnection);
            }
            else
            {
                // ToList copies the matches first, because removing items while enumerating
                // ModuleItems itself would throw.
                foreach (var config in ModuleItems.Where(config => config.ModuleNameId == "GeneralConnections")
                    .ToList())
                {
                    ModuleItems.Remove(config);
                }
            }
        }

        public void UpdateVisibleModules(IList<ModuleViewModelBase> modulesToShow)
        {
            // ModuleItems is edited in place, so the existing bound collection raises item change
            // events instead of being replaced.
            _moduleManager.UpdateModules(ModuleItems, modulesToShow);
            var moduleToSelect = _moduleManager.ModuleToSelect();
            // Skips the setter when nothing changed, so no duplicate state message is sent.
            if (SelectedModule == moduleToSelect)
            {
                return;
            }
            SelectedModule = moduleToSelect;
        }
        #endregion Methods

        #region Fields

        private readonly ModulesManager _moduleManager;

        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IKeyboardService _keyboardService;

        private ObservableCollection<ModuleViewModelBase> _moduleItems;
        private ModuleViewModelBase _selectedModule;
        /// <summary>
        /// Starts true, so state machine selections are applied until this view model sends its own
        /// message.
        /// </summary>
        private bool _stateChangedFromOutside = true;
        private bool _visibilityModules;

        private readonly IPluginRepository _pluginRepository;
        private readonly IExtensibleGroupRepository _extensibleGroupRepository;
        private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;

        #endregion Fields
    }
}
