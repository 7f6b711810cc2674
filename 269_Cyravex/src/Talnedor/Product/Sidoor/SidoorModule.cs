/*
 * Registers the configurator and the overview as application modules with navigation. It adds the
 * rules provider and subscribes to module selection changes. Initialize creates each master view
 * model once, then registers it under its module name. Each view model gets its own service
 * container, built from the injected services with a new validator and device selector. After
 * that, the selection-state and unselection-message handlers are subscribed. Selecting a module
 * refreshes its view model and records a statistics event. Unselecting it resets that view model.
 * The subscriptions come last because the handlers use the view models without a null check.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
namespace Cyravex.Talnedor.Product.Sidoor
{
	using Cyravex.Base.Locale;
	using Cyravex.Base.Prism.SelectionTool;
	using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
	using Cyravex.Base.Rules;
	using Cyravex.Base.SelectionTool.Message;
	using Cyravex.Base.SelectionTool.Services;
	using Cyravex.Base.SelectionTool.Settings;
	using Cyravex.Base.SelectionTool.States;
	using Cyravex.Base.Services;
	using Cyravex.Base.Text;
	using Cyravex.Base.Windows.Prism.Dialogs;
	using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
	using Cyravex.Business.SelectionTool.Model;
	using Cyravex.Business.SelectionTool.Services;
	using Cyravex.ComponentModel;
	using Cyravex.DesignPatterns;
	using Cyravex.Messaging;
	using Cyravex.Shared.FeatureFlag;
	using Cyravex.Text;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
	using Cyravex.Talnedor.Product.Sidoor.Configurator.ViewModels;
	using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
	using Cyravex.Talnedor.Product.Sidoor.Core.Rules;
	using Cyravex.Talnedor.Product.Sidoor.Overview.ViewModels;
	using Cyravex.Windows.Prism;
	using Cyravex.Windows.Prism.Popup;
	using Microsoft.Practices.Prism.Modularity;
	using StateMachineClientBusiness = Cyravex.Business.SelectionTool.Services.IStateMachineClientBusiness;
	using StateMachineClientApplication = Cyravex.Base.SelectionTool.Services.IStateMachineClientApplication;

	public class SidoorModule : IModule
	{
		private readonly IAccessoryTypeService _accessoryTypeService;
		private readonly StateMachineClientApplication _applicationStateMachineClient;
		private readonly StateMachineClientBusiness _businessStateMachineClient;
		private readonly IChangeTrackingService _changeTrackingService;
		private readonly ICommercialService _commercialService;
		private readonly IMessenger _messenger;
		private readonly INavigationManager _navigationManager;
		private readonly IPopupService _popupService;
		private readonly IProductService _productService;
		private readonly IRulesManager _rulesManager;
		private readonly ITextProvider<string> _textProvider;
		private readonly ISidoorValidatorFactory _validatorFactory;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ISolutionGraph _solutionGraph;
		/// <summary>
		/// Null until InitConfigurator runs; created once and reused if initialization runs again.
		/// </summary>
		private ConfiguratorMasterViewModel _configuratorConfiguratorMasterViewModel;
		/// <summary>
		/// Null until InitOverview runs; created once and reused.
		/// </summary>
		private OverviewMasterViewModel _overviewOverviewMasterViewModel;
		private readonly IStatisticsService _statisticsService;
		private readonly IDialogService _dialogService;
		private readonly IFeatureService _featureService;
		private readonly ITextAppComponent _textAppComponent;
		private readonly IAppSettings _appSettings;
		private readonly ITechnicalCompareService _technicalCompareService;
		private readonly StateMachineClientBusiness _stateMachineClientBusiness;
		private readonly IGroupService _groupService;
		private readonly ICatalogInfosService _catalogInfosService;
		private readonly IUserSelectionService _userSelectionService;
		private readonly IInfoWaitingPopUpService _waitingPopUpService;
		private readonly IDeviceFactoryService _deviceFactoryService;
		private readonly IConfigurationWizardService _configurationWizardService;

		public SidoorModule(INavigationManager navigationManager, IProductService productService,
			StateMachineClientApplication applicationStateMachineClient, StateMachineClientBusiness businessStateMachineClient, 
			IMessenger messenger, ISolutionGraph solutionGraph, IPopupService popupService, IChangeTrackingService changeTrackingService,
			ICommercialService commercialService, IAccessoryTypeService accessoryTypeService,
			IRulesManager rulesManager, ITextProvider<string> textProvider, ISidoorValidatorFactory validatorFactory,
			ILocaleAppComponent localeAppComponent, IFeatureService featureService, IStatisticsService statisticsService,
			IDialogService dialogService, ITextAppComponent textAppComponent, IAppSettings appSettings, 
			ITechnicalCompareService technicalCompareService, StateMachineClientBusiness stateMachineClientBusiness, 
			IGroupService groupService, ICatalogInfosService catalogInfosService, IUserSelectionService userSelectionService,
			IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService, 
			IConfigurationWizardService configurationWizardService)
		{
			_navigationManager = navigationManager;
			_productService = productService;
			_applicationStateMachineClient = applicationStateMachineClient;
			_businessStateMachineClient = businessStateMachineClient;
			_messenger = messenger;
			_solutionGraph = solutionGraph;
			_popupService = popupService;
			_changeTrackingService = changeTrackingService;
			_commercialService = commercialService;
			_accessoryTypeService = accessoryTypeService;
			_rulesManager = rulesManager;
			_textProvider = textProvider;
			_validatorFactory = validatorFactory;
			_localeAppComponent = localeAppComponent;
			_statisticsService = statisticsService;
			_dialogService = dialogService;
			_featureService = featureService;
			_textAppComponent = textAppComponent;
			_appSettings = appSettings;
			_technicalCompareService = technicalCompareService;
			_stateMachineClientBusiness = stateMachineClientBusiness;
			_groupService = groupService;
			_catalogInfosService = catalogInfosService;
			_userSelectionService = userSelectionService;
			_waitingPopUpService = waitingPopUpService;
			_deviceFactoryService = deviceFactoryService;
			_configurationWizardService = configurationWizardService;
		}

		/// <summary>
		/// Every call creates a new DeviceSelector and asks the validator factory for a new
		/// validator. The configurator and the overview therefore do not share a container or a
		/// validator.
		/// </summary>
		private Core.IServiceContainer CreateContainer()
		{
			var deviceSelector = new Core.DeviceSelector(_businessStateMachineClient, _solutionGraph);
			return new Core.ServiceContainer(_productService, _businessStateMachineClient, _solutionGraph,
				_accessoryTypeService, _validatorFactory.CreateValidator(), _textProvider, _localeAppComponent
				, _featureService, deviceSelector);
		}

		private void InitConfigurator(INavigationManager navigationManager)
		{
			// The null check means a repeated call re-registers the existing instance instead of
			// creating a second one.
			if (_configuratorConfiguratorMasterViewModel == null)
			{
				var container = CreateContainer();
				_configuratorConfiguratorMasterViewModel = new ConfiguratorMasterViewModel(_popupService,
					_changeTrackingService, container, _dialogService, _textAppComponent, _localeAppComponent,
					_appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph,
					_stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService,
					_userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, 
					_configurationWizardService);
			}
			// The string key here must match the ones tested in IsThisModule and in the switch
			// statements below. Otherwise selection events never reach this view model.
			navigationManager.RegisterModule("SidoorConfigurator", _configuratorConfiguratorMasterViewModel);
		}

		private void InitOverview(INavigationManager navigationManager)
		{
			if (_overviewOverviewMasterViewModel == null)
			{
				var container = CreateContainer();
				
				_overviewOverviewMasterViewModel = new OverviewMasterViewModel(container, _commercialService, _dialogService, _popupService);
			}
			navigationManager.RegisterModule("SidoorOverview", _overviewOverviewMasterViewModel);
		}

		/// <summary>
		/// Serves as the filter for every subscription in RegisterAppStates, so only these two
		/// module names reach the handlers.
		/// </summary>
		private static bool IsThisModule(string appModule)
		{
			return "SidoorConfigurator" == appModule || "SidoorOverview" == appModule;
		}

		private void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
		{
			Business.GlobalConstants.StatisticsEventIds statisticsEventIds;

			// The subscription filter already limits the names to the two cases below. The default
			// case returns before recording, so no statistics event is sent for any other name.
			switch (state.AppModule)
			{
                case "SidoorConfigurator":
                    _configuratorConfiguratorMasterViewModel.Refresh();
                    statisticsEventIds = Business.GlobalConstants.StatisticsEventIds.OpenModuleSidoorConfigurator;
                    break;
                case "SidoorOverview":
					_overviewOverviewMasterViewModel.Refresh();
					statisticsEventIds = Business.GlobalConstants.StatisticsEventIds.OpenModuleSidoorOverview;
					break;

				default:
					return;
			}
			// The returned task is not awaited, so the handler returns without waiting for the
			// statistics event to be recorded.
			_statisticsService.RecordAsync(statisticsEventIds);
		}

		private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
		{
			switch (message.AppModule)
			{
                // A name other than these two falls through without any action.
                case "SidoorConfigurator": _configuratorConfiguratorMasterViewModel.Reset(); break;
                case "SidoorOverview": _overviewOverviewMasterViewModel.Reset(); break;
			}
		}

		private void RegisterAppStates(StateMachineClientApplication applicationStateMachineClient, IMessenger messenger)
		{
			// Project and portal selection states are both sent to the same handler, which takes
			// their common ApplicationModuleSelectedState type.
			applicationStateMachineClient.Subscribe(
				(ModuleInProjectSelectedState state) => OnAppModuleSelectedState(state),
				state => IsThisModule(state.AppModule));
			applicationStateMachineClient.Subscribe(
				(ModuleInPortalSelectedState state) => OnAppModuleSelectedState(state),
				state => IsThisModule(state.AppModule));

			messenger.Subscribe((AppModuleUnselectedTechMessage message) => OnAppModuleUnselectedTechMessage(message),
				message => IsThisModule(message.AppModule));
		}

		public void Initialize()
		{
			InitConfigurator(_navigationManager);
			InitOverview(_navigationManager);
			
			// The rules provider gets its own validator from the factory, separate from the ones
			// held by the two service containers.
			_rulesManager.Add(new SidoorRulesProvider(_validatorFactory.CreateValidator()));

			// This must follow the two Init calls, because the handlers call Refresh and Reset on
			// view models that would otherwise still be null.
			RegisterAppStates(_applicationStateMachineClient, _messenger);
		}
	}
}
