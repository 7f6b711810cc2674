/*
 * Connects the product search screen to navigation, messaging and the two state machines, and
 * keeps track of which project is selected. The constructor subscribes to business state changes
 * right away, so UpdateCurrentProject can record the selected project in _currentProject even
 * before Initialize runs. Initialize builds the single MainViewModel, registers it under
 * "ProductSearch", and subscribes to the module-unselected message and the portal and project
 * module-selected states. When the module is selected with extra information, RefreshViewModel
 * first points the view model at the current project and then StartSearch runs with that text.
 * When the module is unselected, the view model is reset.
 */
using Cyravex.DesignPatterns;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Services;
using Cyravex.Base.Tracking.Services;
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.SelectionTool.Product.ProductSearch.ViewModels;
using Cyravex.Shared.FeatureFlag;
using Cyravex.State;
using System;
using System.Linq;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Locale;
using Microsoft.Practices.Prism.Mvvm;
using Cyravex.Messaging;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.ProductSearch
{
	public class ProductSearchModule : IModule
	{
		private readonly IStateMachineClientApplication _applicationStateClient;
		private readonly IClipboard _clipboardService;
		private readonly ICommercialService _commercialService;
		private readonly IHttpService _httpService;
		private readonly IConnectionService _connectionService;
		private readonly IAppSettings _appSettings;
		private readonly IFeatureService _featureService;
		private readonly ITrackingService _trackingService;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ILocaleTextService _localeTextService;
		private readonly IMessenger _messenger;
		private readonly IMlfbSearchService _mlfbSearchService;
		private readonly INavigationManager _navigationManager;
		private readonly IProductService _productService;
		private readonly ISolutionGraph _solutionGraph;
		private readonly IUrlService _urlService;
		private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
		private readonly IStatisticsService _statisticsService;
		private Project _currentProject;
		private MainViewModel _mainViewModel;
		private readonly IEnvironmentService _environmentService;
		private readonly IPopupService _popupService;

		public ProductSearchModule(IMessenger messenger, IProductService productService, ISolutionGraph solutionGraph, INavigationManager navigationManager,
			IMlfbSearchService mlfbSearchService, ILocaleTextService localeTextService, ILocaleAppComponent localeAppComponent,
			ICommercialService commercialService, IClipboard clipboardService, IStatisticsService statisticsService, IEnvironmentService environmentService,
			IHttpService httpService, IAppSettings appSettings, IFeatureService featureService, ITrackingService trackingService, IStateMachineClientApplication stateMachineClientApplication,
			IStateMachineClientBusiness stateMachineClientBusiness, IConnectionService connectionService, IUrlService urlService, IPopupService popupService)
		{
			_navigationManager = navigationManager;
			_mlfbSearchService = mlfbSearchService;
			_localeTextService = localeTextService;
			_localeAppComponent = localeAppComponent;
			_commercialService = commercialService;
			_clipboardService = clipboardService;
			_statisticsService = statisticsService;
			_environmentService = environmentService;
			_httpService = httpService;
			_appSettings = appSettings;
			_featureService = featureService;
			_trackingService = trackingService;
			_messenger = messenger;
			_productService = productService;
			_applicationStateClient = stateMachineClientApplication;
			_stateMachineClientBusiness = stateMachineClientBusiness;
			// Project tracking starts at construction and does not depend on Initialize;
			// UpdateCurrentProject never touches _mainViewModel, so it runs safely while that
			// field is still null.
			_stateMachineClientBusiness.Subscribe<IState>(OnStateChanged);
			_solutionGraph = solutionGraph;
			_urlService = urlService;
			_popupService = popupService;
			_connectionService = connectionService;
		}

		public void Initialize()
		{
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "ProductSearch");
			_applicationStateClient.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, state => state.AppModule == "ProductSearch");
			_applicationStateClient.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == "ProductSearch");

			_mainViewModel = new MainViewModel(_solutionGraph, _productService, _messenger, _navigationManager, _localeAppComponent,
				_mlfbSearchService, _localeTextService, _clipboardService, _statisticsService, _environmentService, _httpService, _commercialService, _appSettings,
				_featureService, _trackingService, _connectionService, _urlService, _popupService);

			// Navigation reaches the module only through this registered view model, so every
			// later handler acts on this one instance.
			_navigationManager.RegisterModule("ProductSearch", _mainViewModel);
		}

		private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
		{
			if (message.AppModule == "ProductSearch")
			{
				_mainViewModel.Reset();
			}
		}

		private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
		{
			if (state?.AppModule != "ProductSearch")
			{
				return;
			}

			// A selection without AdditionalInformation leaves the view model as it is, with no
			// refresh and no search; otherwise its ToString() becomes the search text.
			if (state.AdditionalInformation == null)
			{
				return;
			}

			RefreshViewModel();
			_mainViewModel.StartSearch(state.AdditionalInformation?.ToString());
		}

		/// <summary>
		/// Takes the base type ApplicationModuleSelectedState, so the project-selected subscription
		/// only compiles because ModuleInProjectSelectedState can be assigned to it.
		/// </summary>
		private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
		{
			if (state?.AppModule != "ProductSearch")
			{
				return;
			}

			if (state.AdditionalInformation == null)
			{
				return;
			}

			RefreshViewModel();
			_mainViewModel.StartSearch(state.AdditionalInformation?.ToString());
		}

		private void OnStateChanged(IState state)
		{
			// Runs on every business state, whatever its type; UpdateCurrentProject decides
			// whether the state is relevant.
			UpdateCurrentProject();
		}

		private void RefreshViewModel()
		{
			// The project is looked up by Id in the view model's graph, so CurrentProject is the
			// instance that graph holds. If no project there has that Id, CurrentProject becomes
			// null.
			_mainViewModel.CurrentProject = (null == _currentProject) ? null : _mainViewModel.SolutionGraph.GetIdentifiables<Project>().FirstOrDefault(prj => prj.Id == _currentProject.Id);
			_mainViewModel.Refresh();
		}

		private void UpdateCurrentProject()
		{
			// States that are not a SelectionState, and selection states other than
			// ProjectsSelectedState, return early and keep the previously tracked project.
			if (!(_stateMachineClientBusiness.GetCurrentState() is SelectionState selectionState))
			{
				return;
			}

			if (!(selectionState is ProjectsSelectedState))
			{
				return;
			}

			var listOfSelectedIdentifiables = ((selectionState as ProjectsSelectedState).SelectedObjects).ToList();

			if (listOfSelectedIdentifiables.Any())
			{
				// A selected Project wins: the first one in the list is used. If no Project is
				// selected, the parent Project of the first selected object is used instead, which
				// may be null. For example, selecting only a device inside project P tracks P.
				_currentProject = listOfSelectedIdentifiables.OfType<Project>().FirstOrDefault() ??
				                  (_solutionGraph as ISolutionGraph).GetParent<Project>(listOfSelectedIdentifiables.First());
			}
			else
			{
				// An empty project selection clears the tracked project.
				_currentProject = null;
			}
		}
	}
}
