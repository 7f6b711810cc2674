/*
 * Main view model of the network management and diagnostics configurator. It stores the services
 * it is given, builds one ServiceWrapper from several of them, and on Refresh creates a new
 * UserSelectionConfiguratorCore for the device selected in the state machine client. GetPages
 * turns a core into four pages, in the order System, Management, Diagnostics and Result, and all
 * four share that core. The Diagnostics page receives most of the services because it forwards
 * them to the catalog presenter. When no device is selected, Refresh marks the view as loaded with
 * nothing current and builds no core.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    public class MasterViewModel : UserSelectionConfiguratorMainViewModel
    {
        /// <summary>
        /// Stored for GetPages and Refresh, which pass these services on to the pages and to the
        /// core.
        /// </summary>
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IInfoWaitingPopUpService _waitingPopupService;
        private readonly ServiceWrapper _serviceWrapper;
        private readonly IAppSettings _appSettings;
        private readonly Cyravex.Text.ITextProvider<string> _textProvider;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;

        /// <summary>
        /// The configurator name, the user selection service and the popup service go to the base.
        /// productService and popupService are not stored directly; they reach the rest of the code
        /// only through the wrapper.
        /// </summary>
        public MasterViewModel(IUserSelectionService userSelectionService,
                               IStateMachineClientBusiness stateMachineClientBusiness,
                               IChangeTrackingService changeTrackingService,
                               ITextAppComponent textAppComponent,
                               ICommercialService commercialService,
                               IInfoWaitingPopUpService waitingPopupService,
                               ILocaleAppComponent localeAppComponent,
                               IDialogService dialogService,
                               Cyravex.Business.SelectionTool.Services.IProductService productService,
                               ISolutionGraph solutionGraph, 
                               IDeviceFactoryService deviceFactoryService,
                               IPopupService popupService, 
                               IAppSettings appSettings, 
                               Cyravex.Text.ITextProvider<string> textProvider, 
                               ITechnicalCompareService technicalCompareService, 
                               IMessenger messenger, 
                               IGroupService groupService, 
                               ICatalogInfosService catalogInfosService, 
                               IAccessoryTypeService accessoryTypeService, 
                               IStatisticsService statisticsService, 
                               IInfoWaitingPopUpService waitingPopUpService)
            : base("NetworkManagementAndDiagnosticsConfigurator", userSelectionService, popupService)
        {
            this._userSelectionService = userSelectionService;
            this._stateMachineClientBusiness = stateMachineClientBusiness;
            this._changeTrackingService = changeTrackingService;
            this._textAppComponent = textAppComponent;
            this._commercialService = commercialService;
            this._waitingPopupService = waitingPopupService;
            this._localeAppComponent = localeAppComponent;
            this._dialogService = dialogService;
            this._solutionGraph = solutionGraph;
            this._deviceFactoryService = deviceFactoryService;
            this._appSettings = appSettings;
            this._textProvider = textProvider;
            this._technicalCompareService = technicalCompareService;
            this._messenger = messenger;
            this._groupService = groupService;
            this._catalogInfosService = catalogInfosService;
            this._accessoryTypeService = accessoryTypeService;
            this._statisticsService = statisticsService;
            this._waitingPopUpService = waitingPopUpService;

            // The wrapper is built once. The same instance is handed to the Diagnostics and Result
            // pages and to the Factory created in each Refresh.
            this._serviceWrapper = new ServiceWrapper(productService, this._textAppComponent, solutionGraph, deviceFactoryService, localeAppComponent, popupService);
        }

        /// <summary>
        /// Lazily yields the pages for the given core. Each enumeration creates new page instances,
        /// and all of them are bound to that one core.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            yield return new SystemPageViewModel(core);
            yield return new ManagementPageViewModel(core);  
            // Diagnostics receives the wrapper's PopupService instead of a separately stored popup
            // service.
            yield return new DiagnosticsPageViewModel(
                core, 
                _serviceWrapper,
                this._dialogService,
                _serviceWrapper.PopupService,
                this._appSettings,
                this._textProvider,
                this._commercialService,
                this._technicalCompareService,
                this._messenger,
                this._solutionGraph,
                this._stateMachineClientBusiness,
                this._groupService,
                this._catalogInfosService,
                this._accessoryTypeService,
                this._statisticsService,
                this._userSelectionService,
                this._changeTrackingService,
                this._waitingPopUpService,
                this._deviceFactoryService);
            yield return new ResultPageViewModel(core, this._serviceWrapper);
        }

        /// <summary>
        /// After the base refresh, rebuilds the whole model stack for the currently selected
        /// device. That stack is an initializer, a factory, a persistence manager and a core, and
        /// the core is then handed to the base.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            var selectedDevice = this._stateMachineClientBusiness.GetSelectedDevice();

            // With no selected device, the view is flagged as loaded and as having no current
            // identifiable. This path builds no core and skips Reset.
            if (null == selectedDevice)
            {
                Loaded = true;
                this.HasNoCurrentIdentifiable = true;
                return;
            }

            // One Initializer instance is shared by the Factory and the core.
            var modelInitializer = new Initializer();
            var factory = new Factory(modelInitializer, _serviceWrapper);

            // Persistence for the selected device goes through the base's UserSelectionService
            // property.
            var persistenceManager = UserSelectionPersistenceManager.CreateManagerWithPersistence(selectedDevice, this.UserSelectionService);

            var core = new UserSelectionConfiguratorCore(persistenceManager, this._changeTrackingService, factory, modelInitializer, this._textAppComponent, this._commercialService, this._waitingPopupService, this._localeAppComponent, this._dialogService, this.UserSelectionService);

            // Reset runs only after the new core has been fully built. An exception while building
            // it therefore leaves the current state untouched.
            this.Reset();

            Loaded = true;
            Refresh(core);
        }
    }
}
