/*
 * Builds the configurator core behind the plant configurator pages and swaps it in when the
 * selected device changes. RefreshInternal checks that a device is selected, then runs CreateCore
 * on a BackgroundWorker. OnCoreCreated then installs the new core under a lock, refreshes the
 * pages and records a statistics event. RefreshFromExternal does the same work on the calling
 * thread through CreateCoreFromExternal and OnCoreCreatedFromExternal. Reset and ResetInternal
 * reset the current core and clear it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class PlantConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {
        public const string ApplicationModuleName = "PlantConfigurator";

        private readonly ICommercialService _commercialService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly AsiConfiguratorHost _host;
        private readonly ServiceWrapper _wrapper;
        private readonly IAppSettings _appSettings;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// Optional hook for core creation. CreateCore uses the core it returns whenever that is
        /// non-null and skips building one from the selected device. CreateCoreFromExternal does
        /// not consult it.
        /// </summary>
        public Func<UserSelectionConfiguratorCore> CoreFactory { get; set; }
        /// <summary>
        /// Only OnCoreCreated takes this lock, around its Reset, assign, Refresh and Loaded
        /// sequence.
        /// </summary>
        private readonly object _lockObj = new object();

        public PlantConfiguratorMainViewModel(ServiceWrapper wrapper, ICommercialService commercialService,
            IUserSelectionService userSelectionService, IPopupService popupService, IAppSettings appSettings, ITechnicalCompareService technicalCompareService,
            IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService, ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService,
            IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
            : base(ApplicationModuleName, userSelectionService, popupService)
        {
            _wrapper = wrapper;
            _commercialService = commercialService;
            _userSelectionService = userSelectionService;
            // One mapping and one host are created per view model. The same _host instance goes to
            // every PlantConfigurationFactory and to the ResultPageViewModel, so they all share
            // it.
            var usrPropertiesConfigurator = new ConcreteImplementation.DeviceBuilder.CompositionToProjectMapping();
            _host = new AsiConfiguratorHost(usrPropertiesConfigurator);
            _appSettings = appSettings;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
        }

        /// <summary>
        /// Assigned only by OnCoreCreated and OnCoreCreatedFromExternal, and set back to null by
        /// ResetInternal.
        /// </summary>
        public IUserSelectionConfiguratorCore Core { get; private set; }

        /// <summary>
        /// Runs on the worker thread. The handler removes itself from the worker so that no
        /// reference to this view model remains on it. The sender null check allows a direct call
        /// without a worker. Leaves e.Result as the new core, which OnCoreCreated picks up.
        /// </summary>
        private void CreateCore(object sender, DoWorkEventArgs e)
        {
            if (sender != null)
                ((BackgroundWorker) sender).DoWork -= CreateCore;

            // Null when CoreFactory is not set. A non-null result ends the method, so the factory
            // path below is used only as a fallback.
            e.Result = CoreFactory?.Invoke();
            if (e.Result != null)
                return;

            var currentDevice = GetSelectedPlantConfiguration();
            var factory = new PlantConfigurationFactory(_wrapper, _host, _wrapper.DialogService, _wrapper.PopupService, _appSettings, TextProvider,
                _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService,
                _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService,
                _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

            // The persistence manager is tied to the device selected at this moment, so the core
            // reads and stores its selections for that device.
            var persistenceManager = UserSelectionPersistenceManager.CreateManagerWithPersistence(currentDevice, UserSelectionService);
            e.Result = CreateUserSelectionConfiguratorCore(persistenceManager, factory);
        }

        /// <summary>
        /// Synchronous twin of CreateCore's fallback path, used by RefreshFromExternal. It builds
        /// the same factory and core but never looks at CoreFactory.
        /// </summary>
        public UserSelectionConfiguratorCore CreateCoreFromExternal()
        {
            var currentDevice = GetSelectedPlantConfiguration();
            var factory = new PlantConfigurationFactory(_wrapper, _host, _wrapper.DialogService, _wrapper.PopupService, _appSettings, TextProvider,
                _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService,
                _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService,
                _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

            var persistenceManager = UserSelectionPersistenceManager.CreateManagerWithPersistence(currentDevice, UserSelectionService);
            return CreateUserSelectionConfiguratorCore(persistenceManager, factory);
        }

        /// <summary>
        /// The yield order is the page order. DecentralModulesPageViewModel serves two
        /// compositions, "DecentralModules" and "DecentralModulesOutside". Only the result page
        /// receives the wrapper and host, because it runs the calculation and creates devices.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            yield return new SystemPageViewModel(core, core.GetPage("System"));
            yield return new CentralModulesPageViewModel(core, core.GetPage("CentralModules"), _wrapper.PopupService);
            yield return new DecentralModulesPageViewModel(core, core.GetPage("DecentralModules"));
            yield return new DecentralModulesPageViewModel(core, core.GetPage("DecentralModulesOutside"));
            yield return new CpuImPageViewModel(core, core.GetPage("CpuIm"));
            yield return new NetworkPageViewModel(core, core.GetPage("Network"));
            yield return new PowerSupplyPageViewModel(core, core.GetPage("PowerSupply"));
            yield return new AsiSystemPageViewModel(core, core.GetPage("AsInterface"));
            yield return new SoftwarePageViewModel(core, core.GetPage("Software"));
            yield return new ResultPageViewModel(core, core.GetPage("Result"), _wrapper, _host);
        }

        private Device GetSelectedPlantConfiguration()
        {
            return GetSelectedDevice(_wrapper.StateMachineClientBusiness);
        }

        /// <summary>
        /// Handles the worker's completion and detaches itself from it. On an error only Loaded is
        /// set, and Core keeps whatever reference it had. When the result is not a core, the method
        /// returns without setting Loaded.
        /// </summary>
        private void OnCoreCreated(object sender, RunWorkerCompletedEventArgs e)
        {
            if (sender != null)
                ((BackgroundWorker) sender).RunWorkerCompleted -= OnCoreCreated;

            if (e.Error != null)
            {
                Loaded = true;
                return;
            }

            if (!(e.Result is IUserSelectionConfiguratorCore newCore))
                return;

            lock (_lockObj)
            {
                // The Reset override also runs ResetInternal, which resets the previous core and
                // nulls it before the new one is assigned. Refresh(Core) then builds the pages
                // from the new core.
                Reset();
                Core = newCore;
                Refresh(Core);
                Loaded = true;
            }
            // Recorded only after a core was installed, outside the lock. The returned task is not
            // awaited.
            _wrapper.StatisticsService.RecordAsync(StatisticsEventIds.AsiPlantConfiguratorSelected);
        }

        /// <summary>
        /// Unlike OnCoreCreated, this path takes no lock, and it sets Loaded before Refresh(Core).
        /// A null core leaves everything unchanged.
        /// </summary>
        private void OnCoreCreatedFromExternal(UserSelectionConfiguratorCore core)
        {
            if (core == null)
                return;

            Reset();
            Core = core;
            Loaded = true;
            Refresh(Core);
        }

        /// <summary>
        /// The same PlantConfigurationFactory instance fills two constructor parameters of the
        /// core.
        /// </summary>
        private UserSelectionConfiguratorCore CreateUserSelectionConfiguratorCore(
            IUserSelectionPersistenceManager persistenceManager, PlantConfigurationFactory factory)
        {
            return new UserSelectionConfiguratorCore(persistenceManager, _wrapper.ChangeTrackingService, 
                                                                         factory, factory, 
                                                                         _wrapper.TextAppComponent,
                                                                         _commercialService,
                                                                         _wrapper.InfoWaitingPopUpService,
                                                                         _wrapper.LocaleAppComponent,
                                                                         _wrapper.DialogService,
                                                                         UserSelectionService);
        }
        /// <summary>
        /// The base refresh runs first, then RefreshInternal starts an asynchronous rebuild of the
        /// core.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RefreshInternal();
        }

        public void RefreshFromExternal()
        {
            var currentDevice = GetSelectedPlantConfiguration();
            // With no selected device, no core is built. Loaded and HasNoCurrentIdentifiable are
            // both set, and any existing Core stays assigned.
            if (null == currentDevice)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }
            // The old core is reset before the new one is built but stays in Core until
            // OnCoreCreatedFromExternal replaces it.
            Core?.Reset();
            var core = CreateCoreFromExternal();
            OnCoreCreatedFromExternal(core);
        }

        internal void RefreshInternal()
        {
            var currentDevice = GetSelectedPlantConfiguration();
            if (null == currentDevice)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }
            Core?.Reset();
            // A new worker is created on each refresh. CreateCore and OnCoreCreated unsubscribe
            // themselves, so the worker holds no handlers after it finishes.
            var worker = new BackgroundWorker();
            worker.DoWork += CreateCore;
            worker.RunWorkerCompleted += OnCoreCreated;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The base reset runs first, then the current core is reset and released.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ResetInternal();
        }

        public void ResetInternal()
        {
            // Does nothing when no core exists, so repeated calls are harmless.
            if (Core == null)
                return;

            Core.Reset();
            Core = null;
        }
    }
}
