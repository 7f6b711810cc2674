/*
 * Builds the IWLAN configurator screen for the device currently selected in the business state
 * machine. Refresh reads that device, creates a fresh ServiceWrapper, a factory chosen by device
 * type id, a persistence manager and a UserSelectionConfiguratorCore, and passes the core to the
 * base Refresh(core) overload. GetPages, an override of the base class, turns a core into the
 * device, accessory and overview page view models. Only the device type id "IWLAN" is accepted;
 * any other id makes CreateFactory or GetPages throw IwlanConfiguratorException. The
 * ServiceWrapper field is replaced on each Refresh that finds a device, and the device and
 * accessory pages are given that wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;
using Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    /// <summary>
    /// The view model for the IWLAN configurator
    /// </summary>
    public class IwlanConfiguratorMainViewModel : UserSelectionConfiguratorMainViewModel
    {
        /// <summary>
        /// Module name passed to the base constructor and reused by OverviewPageViewModel as its
        /// text id prefix.
        /// </summary>
        public const string ApplicationModuleName = "IwlanConfigurator";

        // coupling to business
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IAppSettings _appSettings;

        // coupling to presentation
        private IUserSelectionPersistenceManager _persistenceManager;
        /// <summary>
        /// Public field that stays null until a Refresh finds a selected device, then is recreated
        /// on each such Refresh; page view models built afterwards receive the latest wrapper.
        /// </summary>
        public ServiceWrapper ServiceWrapper;
        private readonly IProductSpecificService _productSpecificService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Two state machine clients are injected: _businessStateMachineClient supplies the
        /// selected device, while this one is handed to the factory and to the device and accessory
        /// pages.
        /// </summary>
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        /// <summary>
        /// The base constructor receives the module name, the user selection service and the popup
        /// service; its two remaining arguments are passed as null.
        /// </summary>
        public IwlanConfiguratorMainViewModel(IDialogService dialogService,
        IInfoWaitingPopUpService waitingPopUpService,
        ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent,
        IStateMachineClientBusiness businessStateMachineClient,
        IChangeTrackingService changeTrackingService,
        ICommercialService commercialService,
        IProductService productService,
        ISolutionGraph solutionGraph,
        IUserSelectionService userSelectionService,
        IPopupService popupService,
        IAppSettings appSettings,
        IProductSpecificService productSpecificService,
        ITextProvider<string> textProvider,
        ITechnicalCompareService technicalCompareService,
        IMessenger messenger,
       IStateMachineClientBusiness stateMachineClientBusiness, 
       IGroupService groupService,
       ICatalogInfosService catalogInfosService,
       IAccessoryTypeService accessoryTypeService,
       IStatisticsService statisticsService, 
       IDeviceFactoryService deviceFactoryService)
         : base(ApplicationModuleName, userSelectionService, popupService, null, null)
        {
            _businessStateMachineClient = businessStateMachineClient;
            _solutionGraph = solutionGraph;
            _changeTrackingService = changeTrackingService;
            _textAppComponent = textAppComponent;
            _commercialService = commercialService;
            _waitingPopUpService = waitingPopUpService;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _dialogService = dialogService;
            _userSelectionService = userSelectionService;
            _popupService = popupService;
            _appSettings = appSettings;
            _productSpecificService = productSpecificService;
            _textProvider = textProvider;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _deviceFactoryService = deviceFactoryService;
        }

        public override bool ShowInfoIcon => false;

        /// <summary>
        /// The core is built from the persistence manager, the factory and that same factory's
        /// ModelInitializer, so the graph structure and the model initializer always come from one
        /// factory instance; the final false argument is passed unchanged.
        /// </summary>
        private IUserSelectionConfiguratorCore CreateCore(IUserSelectionPersistenceManager persistenceManager, IwlanConfiguratorFactoryBase factory)
        {
            return new UserSelectionConfiguratorCore(persistenceManager, _changeTrackingService, factory, factory.ModelInitializer,
                _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService, false);
        }

        /// <summary>
        /// Chooses the factory by device type id: "IWLAN" yields an IwlanConfiguratorFactory built
        /// with the given wrapper and the state machine client. Every other id, including null,
        /// throws before a persistence manager or core is created.
        /// </summary>
        private IwlanConfiguratorFactoryBase CreateFactory(Device device, ServiceWrapper serviceWrapper)
        {
            IwlanConfiguratorFactoryBase factory;
            if (device.DeviceTypeId == "IWLAN")
            {
                factory = new IwlanConfiguratorFactory(serviceWrapper, 
                   _stateMachineClientBusiness);
            }
            else
            {
                throw new IwlanConfiguratorException("DeviceType " + device.DeviceTypeId + " is not supported.");
            }
            return factory;
        }

        /// <summary>
        /// Persistence is bound to the given device; each successful Refresh replaces
        /// _persistenceManager with a new manager.
        /// </summary>
        private IUserSelectionPersistenceManager CreatePersistenceManager(Device device)
        {
            return new IwlanPersistenceManagerWithActions(device, _userSelectionService);
        }

        /// <summary>
        /// Iterator that yields the pages in a fixed order: device, accessory, overview.
        /// Constructors run only when the sequence is enumerated, and every enumeration creates new
        /// view models; ServiceWrapper is read at that moment, not when this method is called.
        /// </summary>
        private IEnumerable<PageViewModel> GetIWlanPages(IUserSelectionConfiguratorCore core)
        {
            yield return new DevicePageViewModel(core, ServiceWrapper, _stateMachineClientBusiness);
            yield return new AccessoryPageViewModel(core, ServiceWrapper, _dialogService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            yield return new OverviewPageViewModel(core, _solutionGraph);
        }

        /// <summary>
        /// Get the pages based on the document type of the device.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            // The device type is read again from the state machine rather than from the core, with
            // the same rule as CreateFactory: only "IWLAN" produces pages, any other id throws.
            string ident;
            IEnumerable<PageViewModel> pages;

            ident = GetSelectedDevice().DeviceTypeId;
            if (ident == "IWLAN")
            {
                pages = GetIWlanPages(core);
            }
           else
            {
                throw new IwlanConfiguratorException("DeviceType " + ident + " is not supported.");
            }
            return pages;
        }

        /// <summary>
        /// Since we are inheriting from the eshop UserSelectionConfiguratorMainViewModel, we need to
        /// get the seleceted device from the businessstatemachineclient
        /// </summary>
        private Device GetSelectedDevice()
        {
            return _businessStateMachineClient.GetSelectedDevice();
        }

        /// <summary>
        /// Order matters: the base refresh runs first. With no selected device the view is only
        /// marked loaded with no current identifiable, and the previous wrapper and persistence
        /// manager stay in place. Otherwise wrapper, factory, persistence manager and core are
        /// built, Reset runs, Loaded is set, and Refresh(core) comes last so pages see the new
        /// wrapper.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            var device = GetSelectedDevice();
            if (null == device)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }
            ServiceWrapper = new ServiceWrapper(_localeAppComponent, _solutionGraph, _productService, _textAppComponent, _productSpecificService);
            // The popup service is not a ServiceWrapper constructor argument, so it is assigned
            // here, before the wrapper is handed to the factory.
            ServiceWrapper.PopupService = _popupService;
            var factory = CreateFactory(device, ServiceWrapper);
            _persistenceManager = CreatePersistenceManager(device);

            var core = CreateCore(_persistenceManager, factory);

            // Reset runs after the new core exists but before Loaded is set and before
            // Refresh(core) is called with that core.
            Reset();

            Loaded = true;

            Refresh(core);
        }
    }
}
