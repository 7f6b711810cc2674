/*
 * Hosts the Sidoor configurator module and owns one SchematicViewModel, which it rebuilds from
 * scratch on every Refresh and tears down on Reset. The constructor only stores the injected
 * services, and nothing is built until Refresh. CreateSchematicViewModel first resets any previous
 * schematic. It then combines a device selector, accessory helper, solution-graph persistence and
 * catalog provider into a SidoorModel, and hands that model with all services to the new
 * schematic. A culture change only refreshes the existing schematic, and Schematic is null before
 * the first Refresh and after Reset.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.Sidoor.Core;
using Cyravex.Talnedor.Product.Sidoor.Core.Catalog;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.ViewModels
{
    internal class ConfiguratorMasterViewModel : ModuleViewModelBase
    {
        #region Members

        /// <summary>
        /// Module name passed to the base constructor.
        /// </summary>
        public const string ApplicationModuleName = "SidoorConfigurator";
        
        /// <summary>
        /// Container from which CreateSchematicViewModel takes the state machine client, solution
        /// graph, accessory type service, validator and product data; the other fields are only
        /// forwarded to SchematicViewModel.
        /// </summary>
        private readonly IServiceContainer _services;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IChangeTrackingService _changeTracking;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        /// <summary>
        /// Second change-tracking service; it and _changeTracking go to SchematicViewModel in
        /// separate parameter positions.
        /// </summary>
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IConfigurationWizardService _configurationWizardService;
        #endregion

        #region Constructor

        public ConfiguratorMasterViewModel(
            IPopupService popupService,
            IChangeTrackingService changeTracking,
            IServiceContainer services,
            IDialogService dialogService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            IMessenger messenger, ISolutionGraph solutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IGroupService groupService, ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService,
            IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService,
            IConfigurationWizardService configurationWizardService)
            : base(ApplicationModuleName)
        {
            _popupService = popupService;
            _changeTracking = changeTracking;
            _services = services;
            _dialogService = dialogService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _configurationWizardService = configurationWizardService;
        }
        #endregion

        #region SchematicViewModel

        /// <summary>
        /// The private setter raises no notification, so CreateSchematicViewModel raises it
        /// explicitly.
        /// </summary>
        public SchematicViewModel Schematic { get; private set; }

        private void CreateSchematicViewModel()
        {
            // Resets and drops the previous schematic before building a new one, so at most one
            // schematic is held at a time.
            ResetSchematicViewModel();
            var deviceSelector = new DeviceSelector(_services.BusinessStateMachineClient, _services.SolutionGraph);
            // The selected device is read once here and given to the persistence, so the schematic
            // is built around the device selected when Refresh ran.
            var selectedDevice = deviceSelector.GetSelectedDevice();
            var accessoryHelper = new AccessoryHelper(_services.AccessoryTypeService);
            var persistence = new SolutionGraphPersistence(_services.SolutionGraph, accessoryHelper, selectedDevice);
            // The catalog provider uses the validator to drop catalog items that are incompatible
            // with articles already plugged into slots.
            var privider = new CatalogProvider(_services.Validator, _services.ProductData);
            var model = new SidoorModel(persistence, privider);
            // The schematic gets the same deviceSelector and accessoryHelper instances that the
            // persistence uses, so both work on one shared pair.
            Schematic = new SchematicViewModel(_services, model, _popupService, _changeTracking, deviceSelector, accessoryHelper, _dialogService, _textAppComponent, _localeAppComponent, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, _configurationWizardService);
            // Populated before the change notification, so bindings that react to it read a
            // refreshed schematic.
            Schematic.Refresh();
            OnPropertyChanged(nameof(Schematic));
        }
        #endregion

        #region ModuleViewModelBase
        protected override void OnTextChanged(CultureInfo culture)
        {
            base.OnTextChanged(culture);
            // The null check covers a culture change before the first Refresh or after Reset; an
            // existing schematic is refreshed, not rebuilt.
            Schematic?.Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();
            // Each Refresh replaces the schematic with a newly built one instead of updating it.
            CreateSchematicViewModel();
        }

        public override void Reset()
        {
            base.Reset();
            ResetSchematicViewModel();
        }

        private void ResetSchematicViewModel()
        {
            // Reset is called while the reference is still held; clearing the reference first
            // would leave the old schematic without a Reset.
            Schematic?.Reset();
            Schematic = null;
        }

        #endregion
    }
}
