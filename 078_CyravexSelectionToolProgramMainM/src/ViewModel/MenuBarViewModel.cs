/*
 * Backs the main menu bar: it builds the plugin, import and export menu items, keeps the
 * recent-project list, and drives the device and project migration commands from state-machine
 * selection events. The constructor resolves services, fills the recent files, creates the
 * commands, subscribes to service events and then sets up the migration headers. Selection events
 * store the current device and project, rewrite the header texts and re-query the commands'
 * CanExecute. Dispose detaches every handler that RegisterEvents attached.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;


namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
    public class MenuBarViewModel : ViewModelBase
    {
        /// <summary>
        /// Localized text key for the device migration header; the device name is passed to it as
        /// the first format argument.
        /// </summary>
        private const string MigrateDeviceBaseText = "MB.PM.MigrateDevice";

        private const string MigrateProjectBaseText = "MB.PM.MigrateProject";

        private readonly IAppSettings _appSettings;

        private readonly IFeatureService _featureService;

        private readonly ISiemensIndustryConfigurationAppComponent _industryConfiguration;

        private readonly IPluginRepository _pluginRepository;

        private readonly IRegionService _regionService;

        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        private readonly ITextAppComponent _textAppComponent;

        /// <summary>
        /// Device used by the device migration command; it is set from device selection and cleared
        /// whenever a project selection arrives.
        /// </summary>
        private Device _currentDevice;

        /// <summary>
        /// Project used by the project migration command; it falls back to the project of the
        /// current state when a selection event carries none.
        /// </summary>
        private Identifiable _currentProject;

        private bool _isLibraryVisible;

        private string _migrateDeviceHeaderText;

        private string _migrateProjectHeaderText;

        private IShareProjectPresenter _shareProjectPresenter;
        private IPopupService _popupService;

        /// <summary>
        /// Most services come from the service locator rather than from parameters; the injected
        /// services are used only for the popup service and the PDF and print commands.
        /// </summary>
        public MenuBarViewModel(IDialogService dialogService, IKeyboardService keyboardService, IPopupService popupService, IAppComponent appComponent)
        {
            _industryConfiguration = ServiceLocator.Current.GetInstance<ISiemensIndustryConfigurationAppComponent>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            RecentFiles = new ObservableCollection<string>();
            _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            _regionService = ServiceLocator.Current.GetInstance<IRegionService>();
            _pluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
            _featureService = FeatureFlags.Service;
            _popupService = popupService;

            // RecentFiles and _appSettings must both exist at this point, because
            // SetRecentProjects adds to the collection from the settings.
            SetRecentProjects(RecentFiles);
            ShowMigrateDeviceWizard = new DelegateCommand(OnShowMigrateDeviceWizardExecute, OnShowMigrateDeviceWizardCanExecute);
            ShowMigrateProjectWizard = new DelegateCommand(OnShowMigrateProjectWizardExecute, OnShowMigrateProjectWizardCanExecute);
            ShowMigrateMlfbsWizard = new DelegateCommand(OnShowMigrateMlfbsWizardExecute, OnShowMigrateMlfbsWizardCanExecute);
            PdfExportCommand = new UiCommandWrapper(new PdfExportCommand(dialogService, popupService, appComponent), keyboardService);
            PrintCommand = new UiCommandWrapper(new PrintCommand(dialogService, popupService, appComponent), keyboardService);
            RegisterEvents();
            // InitMigration must run after the commands are created, since it ends in
            // RaiseCanExecute, which calls RaiseCanExecuteChanged on both migration commands.
            InitMigration();
        }

        /// <summary>
        /// Only the text component is set here, so the other services, commands and RecentFiles
        /// stay null; UnregisterEvents checks each service for null before detaching.
        /// </summary>
        public MenuBarViewModel(ITextAppComponent textAppComponent)
        {
            _textAppComponent = textAppComponent;
        }

        /// <summary>
        /// Gets the application close button text.
        /// </summary>
        public string ApplicationCloseText
        {
            get
            {
                // With an active configuration that has values, the caller's "name" attribute is
                // appended to the pre-close text; First throws InvalidOperationException if no
                // attribute has that key.
                if (_industryConfiguration.IsActive && _industryConfiguration.HasValues)
                {
                    var callerInformation = _industryConfiguration.CallerAttributes.First(kvp => kvp.Key == "name");
                    return _textAppComponent.GetText("MB.PM.PreApplicationClose") + " " + callerInformation.Value;
                }

                return _textAppComponent.GetText("MB.PM.ApplicationClose");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is device migratable.
        /// </summary>
        public bool IsDeviceMigratable
        {
            get
            {
                if (null == _currentDevice)
                {
                    return false;
                }

                // A temporary wizard command is built only to ask whether the current device may
                // be migrated; the answer is not cached and is recomputed on each read.
                var command = new ShowMigrationWizardCommand
                    {
                        Identifiable = _currentDevice
                    };

                return command.CanExecute(null);
            }
        }

        /// <summary>
        /// Gets a value indicating whether Library region exists and is visible.
        /// </summary>
        public bool IsLibraryVisible
        {
            get => _isLibraryVisible;

            private set
            {
                // Set only from OnRegionChanged, and it always raises the notification, even when
                // the value is unchanged.
                _isLibraryVisible = value;
                OnPropertyChanged(nameof(IsLibraryVisible));
            }
        }
        /// <summary>
        /// Determines whether the TST ECAD AWS export is enabled.
        /// </summary>
        /// <returns>True if feature flag for TST ECAD AWS Export is not set to the default mode, otherwise false.</returns>
        public bool IsTstEcadAwsExportEnabled => !ReferenceEquals(_featureService.GetMode(TstEcadAwsExportFeature.Instance), TstEcadAwsExportFeature.DefaultMode);

        /// <summary>
        /// Determines whether the TST ECAD Local export is enabled.
        /// </summary>
        /// <returns>True if feature flag for TST ECAD Local Export is not set to the default mode, otherwise false.</returns>
        public bool IsTstEcadLocalExportEnabled => !ReferenceEquals(_featureService.GetMode(TstEcadLocalExportFeature.Instance), TstEcadLocalExportFeature.DefaultMode);

        /// <summary>
        /// Gets a value indicating whether this instance is project migratable.
        /// </summary>
        public bool IsProjectMigratable
        {
            get
            {
                if (null == _currentProject)
                {
                    return false;
                }

                var command = new ShowMigrationWizardCommand
                    {
                        Identifiable = _currentProject
                    };

                return command.CanExecute(null);
            }
        }

        /// <summary>
        /// Gets the device migration header.
        /// </summary>
        public string MigrateDeviceHeaderText
        {
            get => _migrateDeviceHeaderText;

            set
            {
                _migrateDeviceHeaderText = value;
                OnPropertyChanged(nameof(MigrateDeviceHeaderText));
            }
        }

        /// <summary>
        /// Gets the project migration header.
        /// </summary>
        public string MigrateProjectHeaderText
        {
            get => _migrateProjectHeaderText;

            set
            {
                _migrateProjectHeaderText = value;
                OnPropertyChanged(nameof(MigrateProjectHeaderText));
            }
        }

        /// <summary>
        /// Each read creates a new read-only plugin graph, keeps the general modules that report
        /// themselves visible in that graph, and drops modules whose menu item could not be built.
        /// RaiseCanExecute and OnTextChanged raise this name so that bindings read it again.
        /// </summary>
        public IEnumerable<PluginMenuItem> PluginModules
        {
            get
            {
                var modules = _pluginRepository.GetAllModules().OfType<GeneralPluginModule>();
                var graphAccessor = ServiceLocator.Current.GetInstance<IPluginGraphAccessorFactory>().CreateReadOnlyGraph();
                return modules.Where(mod => mod.IsVisible(graphAccessor)).Select(CreatePluginModuleMenuItem).Where(x => x != null);
            }
        }

        public IEnumerable<PluginMenuItem> Imports
        {
            get
            {
                // This is an iterator, so the repository is queried and items are built only when
                // the sequence is enumerated, and again on every enumeration; the title uses the
                // culture current at that moment.
                foreach (var item in _pluginRepository.GetImportMenuItems())
                {
                    var newItem = new PluginMenuItem
                    {
                        AutomationId = item.AutomationId,
                        Command = new ImportCommand(item.Command),
                        Header = item.GetTitle(_textAppComponent.CurrentCulture),
                        Icon = IconType.Import_Black
                    };

                    yield return newItem;
                }
            }
        }

        public IEnumerable<PluginMenuItem> Exports
        {
            get
            {
                // Same mapping as Imports, differing only in the source list and the icon.
                foreach (var item in _pluginRepository.GetExportMenuItems())
                {
                    var newItem = new PluginMenuItem
                    {
                        AutomationId = item.AutomationId,
                        Command = new ImportCommand(item.Command),
                        Header = item.GetTitle(_textAppComponent.CurrentCulture),
                        Icon = IconType.Export_Black
                    };

                    yield return newItem;
                }
            }
        }

        /// <summary>
        /// Gets the recent projects.
        /// </summary>
        public ObservableCollection<string> RecentFiles { get; }

        /// <summary>
        /// Gets the ShareProjectPresenter.
        /// </summary>
        public IShareProjectPresenter ShareProjectPresenter
        {
            get
            {
                // The presenter is created on first access and the same instance is returned
                // afterwards.
                if (_shareProjectPresenter != null)
                {
                    return _shareProjectPresenter;
                }

                var shareProjectMetaInfos = new ShareProjectMetaInfos(ShareProjectConstants.VisualizationMode.MenuItem);
                _shareProjectPresenter = ShareProjectFactory.GetShareProjectPresenter(shareProjectMetaInfos, _popupService);

                return _shareProjectPresenter;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DC24V Network Configurator shall be displayed.
        /// </summary>
        public bool ShowDc24VNetworkConfigurator
        {
            get
            {
                // The editions service is asked on every read; there is no change notification for
                // this property.
                var editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
                return !editionsService.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator");
            }
        }

        /// <summary>
        /// Gets the show migrate device wizard command.
        /// </summary>
        public DelegateCommand ShowMigrateDeviceWizard { get; }

        /// <summary>
        /// Gets the show migrate MLFBs wizard command.
        /// </summary>
        public DelegateCommand ShowMigrateMlfbsWizard { get; }

        /// <summary>
        /// Gets the show migrate project wizard command.
        /// </summary>
        public DelegateCommand ShowMigrateProjectWizard { get; }

        /// <summary>
        /// Gets the PDFExport command.
        /// </summary>
        public ICommand PdfExportCommand { get; }

        /// <summary>
        /// Gets the Print command
        /// </summary>
        public ICommand PrintCommand { get; }

        /// <summary>
        /// Any exception from the module's id or title lookup is logged and turns into null, which
        /// PluginModules filters out, so one broken plugin does not break the whole menu.
        /// </summary>
        internal PluginMenuItem CreatePluginModuleMenuItem(GeneralPluginModule mod)
        {
            try
            {
                return new PluginMenuItem
                {
                    Command = new ShowPluginModuleCommand(),
                    CommandParameter = mod.GetId(),
                    AutomationId = "Goto_" + mod.GetId(),
                    Icon = mod.Icon,
                    Header = mod.GetTitle(_textAppComponent.CurrentCulture)
                };
            }
            catch (Exception e)
            {
                GLog.Error(e, $"Exception during creation of MenuItem for plugin: {mod.GetType()}");
                return null;
            }
        }

        public override void Dispose()
        {
            // Handlers must be detached before the base dispose; otherwise the long-lived services
            // keep references to this view model through their event handlers.
            UnregisterEvents();
            base.Dispose();
        }

        private Project GetDefaultProject()
        {
            // Returns the selected project only when the current state is a project selection; any
            // other state yields null.
            var currentState = _stateMachineClientBusiness.GetCurrentState();
            var projectSelectedState = currentState as ProjectsSelectedState;

            return projectSelectedState?.Project;
        }

        private void InitMigration()
        {
            // The project call runs first and itself resets the device, so both headers are filled
            // with empty names, or with the default project, before any selection event arrives.
            OnProjectSelectedState(null);
            OnDeviceSelectedState(null);
        }

        private void OnDeviceSelectedState(DevicesSelectedState state)
        {
            // A null state clears the device, which leaves the name empty and makes
            // IsDeviceMigratable false.
            var baseText = _textAppComponent.GetText(MigrateDeviceBaseText);
            _currentDevice = state?.Device;

            var deviceName = null != _currentDevice ? _currentDevice.Name : string.Empty;
            // Underscores are doubled because a single underscore in a WPF menu header marks an
            // access key; for example, "Motor_1" becomes "Motor__1", which is displayed as
            // "Motor_1".
            deviceName = deviceName.Replace("_", "__");
            MigrateDeviceHeaderText = string.Format(baseText, deviceName);
            RaiseCanExecute();
        }

        private void OnProjectSelectedState(ProjectsSelectedState state)
        {
            var baseText = _textAppComponent.GetText(MigrateProjectBaseText);
            _currentProject = state != null ? state.Project : null;
            // A new project selection always clears the device and its header, so the device
            // migration command is disabled until a device selection event arrives.
            _currentDevice = null;
            OnDeviceSelectedState(null);

            if (null == _currentProject)
            {
                // Falls back to the project of the current state, which also covers the null
                // argument passed from InitMigration.
                _currentProject = GetDefaultProject();
            }

            var projectName = null != _currentProject ? _currentProject.Name : string.Empty;
            projectName = projectName.Replace("_", "__");
            MigrateProjectHeaderText = string.Format(baseText, projectName);
            RaiseCanExecute();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // App settings property changes are re-raised under the same property name, so
            // bindings to same-named properties of this view model refresh.
            OnPropertyChanged(e.PropertyName);
        }

        private void OnRecentFilesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The list is rebuilt in full rather than patched from the event arguments, because
            // SetRecentProjects only appends.
            RecentFiles.Clear();
            SetRecentProjects(RecentFiles);
            OnPropertyChanged(nameof(RecentFiles));
        }

        private void OnRegionChanged(object sender, RegionChangedEventArgs e)
        {
            // Only changes for the "Library" module matter; its visibility is read for the
            // "RightSideBar" region.
            if (e.ModuleId == "Library")
            {
                IsLibraryVisible = _regionService.IsModuleVisible("Library", "RightSideBar");
            }
        }

        private bool OnShowMigrateDeviceWizardCanExecute()
        {
            return IsDeviceMigratable;
        }

        private void OnShowMigrateDeviceWizardExecute()
        {
            var command = new ShowMigrationWizardCommand
            {
                Identifiable = _currentDevice
            };

            command.Execute(null);
        }

        private bool OnShowMigrateMlfbsWizardCanExecute()
        {
            // A new command instance is created for each check and for each execution, so no state
            // carries over between calls.
            var command = new ShowMlfbsMigrationWizardCommand();
            return command.CanExecute(null);
        }

        private void OnShowMigrateMlfbsWizardExecute()
        {
            var command = new ShowMlfbsMigrationWizardCommand();
            command.Execute(null);
        }

        private bool OnShowMigrateProjectWizardCanExecute()
        {
            return IsProjectMigratable;
        }

        private void OnShowMigrateProjectWizardExecute()
        {
            var command = new ShowMigrationWizardCommand
            {
                Identifiable = _currentProject
            };

            command.Execute(null);
        }

        private void OnTextChanged(CultureInfo culture)
        {
            // The culture argument is not read here; raising PluginModules makes bindings rebuild
            // the items, which fetch titles with the new current culture.
            OnPropertyChanged(nameof(PluginModules));
        }

        private void RaiseCanExecute()
        {
            ShowMigrateProjectWizard.RaiseCanExecuteChanged();
            ShowMigrateDeviceWizard.RaiseCanExecuteChanged();
            // Plugin visibility is evaluated against the graph, so it is refreshed together with
            // the migration commands after each selection change.
            OnPropertyChanged(nameof(PluginModules));
        }

        /// <summary>
        /// Each subscription here has a matching removal in UnregisterEvents; both lists have to be
        /// changed together.
        /// </summary>
        private void RegisterEvents()
        {
            _appSettings.PropertyChanged += OnPropertyChanged;
            _appSettings.RecentFilesChanged += OnRecentFilesChanged;
            _regionService.RegionChanged += OnRegionChanged;
            _textAppComponent.TextChanged += OnTextChanged;
            _stateMachineClientBusiness.Subscribe<DevicesSelectedState>(OnDeviceSelectedState);
            _stateMachineClientBusiness.Subscribe<ProjectsSelectedState>(OnProjectSelectedState);
        }

        private void SetRecentProjects(ObservableCollection<string> recentFiles)
        {
            // Only recent projects matching ".tia" are asked for, and their paths are appended to
            // the given collection without clearing it first.
            var recentProjects = _appSettings.GetRecentProjects(".tia");
            recentProjects.ToList().ForEach(file => recentFiles.Add(file.Path));
        }

        private void UnregisterEvents()
        {
            if (_stateMachineClientBusiness != null)
            {
                _stateMachineClientBusiness.Unsubscribe<DevicesSelectedState>(OnDeviceSelectedState);
                _stateMachineClientBusiness.Unsubscribe<ProjectsSelectedState>(OnProjectSelectedState);
            }

            if (_appSettings != null)
            {
                _appSettings.PropertyChanged -= OnPropertyChanged;
                _appSettings.RecentFilesChanged -= OnRecentFilesChanged;
            }

            if (_regionService != null)
            {
                _regionService.RegionChanged -= OnRegionChanged;
            }

            if (_textAppComponent != null)
            {
                _textAppComponent.TextChanged -= OnTextChanged;
            }
        }
    }
}
