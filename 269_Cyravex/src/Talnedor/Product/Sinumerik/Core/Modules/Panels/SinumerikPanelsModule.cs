/*
 * Registers a panels configurator screen with navigation and fills it with a device-specific view
 * model whenever the module is selected. The constructor stores the injected services and builds
 * its own helpers: an update handler, an undo/redo listener, a localization service, a data
 * provider factory and a popup service. Every view model this module creates shares those helpers.
 * Initialize must run before any selection, because it creates the master container that the
 * selection and unselection handlers dereference with the null-forgiving operator. Whether the
 * screen is shown for a device depends on its stored filter model and the panel count its data
 * provider allows.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels;

public class SinumerikPanelsModule : SinumerikModuleBase
{
	private readonly IStateMachineClientApplication _applicationStateMachineClient;
	private readonly IStateMachineClientBusiness _businessStateMachineClient;
	private readonly ICableLoader _cableLoader;
	private readonly ILocaleAppComponent _localeAppComponent;
	private readonly LocalizationService _localizationService;
	private readonly IMessenger _messenger;
	private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
	private readonly IDialogService _dialogService;
	private readonly ITextProvider<string> _textProvider;
	private readonly ICommercialService _commercialService;
	private readonly ITechnicalCompareService _technicalCompareService;
	private readonly INavigationManager _navigationManager;
	private readonly SinumerikPopupService _sinumerikPopupService;
	private readonly IPopupService _popupService;
	private readonly IProductService _productService;
	private readonly ISolutionGraph _solutionGraph;
	private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
	private readonly UndoRedoListener _undoRedoListener;
	private readonly IUpdateHandler _updateHandler;
	private readonly ISinumerikDataProviderFactory _dataProviderFactory;
	/// <summary>
	/// Null until InitConfigurator runs. After that the same container is reused for every
	/// selection, and only its Content is swapped.
	/// </summary>
	private MasterContainerViewModel? _masterViewModel;

	public SinumerikPanelsModule(IMessenger messenger,
		IStateMachineClientApplication applicationStateMachineClient,
		IStateMachineClientBusiness businessStateMachineClient,
		INavigationManager navigationManager,
		ISolutionGraph solutionGraph,
		IProductService productService,
		IChangeTrackingService changeTrackingService,
		ISolutionGraphAppComponent solutionGraphAppComponent,
		IStructuredContextService structuredContextService,
		IPopupService popupService,
		ILocaleAppComponent localeAppComponent,
		IMotionControlAccessorProvider motionControlAccessorProvider,
		IDialogService dialogService,
		ITextProvider<string> textProvider,
		ICommercialService commercialService,
		ITechnicalCompareService technicalCompareService)
	{
		_messenger = messenger;
		_applicationStateMachineClient = applicationStateMachineClient;
		_businessStateMachineClient = businessStateMachineClient;
		_navigationManager = navigationManager;
		_solutionGraph = solutionGraph;
		_productService = productService;
		_solutionGraphAppComponent = solutionGraphAppComponent;
		_popupService = popupService;
		_localeAppComponent = localeAppComponent;
		_motionControlAccessorProvider = motionControlAccessorProvider;
		_dialogService = dialogService;
		_textProvider = textProvider;
		_commercialService = commercialService;
		_technicalCompareService = technicalCompareService;

		// Created here rather than injected. The update handler built on the next line is the same
		// instance given to the undo/redo listener, to every view model and to Activate in
		// OnAppModuleSelectedState.
		_cableLoader = new PanelAccessoriesConfigurator();
		_updateHandler = new UpdateHandler();
		_undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
		_localizationService = new LocalizationService();
		// Must follow the assignment of _localizationService above, because the factory receives
		// that field and would otherwise get null.
		_dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localizationService);
		_sinumerikPopupService = new SinumerikPopupService(popupService,
			_localizationService,
			structuredContextService);
	}

	/// <summary>
	/// One name serves both navigation registration and message matching in IsThisModule. Changing
	/// it changes both.
	/// </summary>
	private static string ApplicationModuleName => "SinumerikPanelsConfigurator";

	public override void Initialize()
	{
		// Runs before RegisterAppStates so that the container already exists when the state
		// handlers, which use _masterViewModel!, can first be reached.
		InitConfigurator(_navigationManager);
		RegisterAppStates(_applicationStateMachineClient, _messenger);
	}

	/// <summary>
	/// Passed to the container as a delegate. Each call builds a fresh PersistenceFactory for the
	/// device and reads the selected PPU from its stored filter software model. The module is
	/// visible only if a PPU is chosen and the device's data provider allows more than zero panels
	/// for it. When no PPU is set, the &amp;&amp; stops before the provider is created.
	/// </summary>
	protected override bool IsVisible(Device device)
	{
		var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localizationService,
			_solutionGraphAppComponent, _productService, _messenger);

		var ppu = factory.CreatePersistence(device.DeviceTypeId).LoadFilterSoftwareModel().SelectedPpu;

		return ppu != null && _dataProviderFactory.CreateSinumerikDataProvider(device.DeviceTypeId).MaximumPanelCount(ppu) > 0;
	}

	protected override bool IsThisModule(string messageAppModule)
	{
		return messageAppModule == ApplicationModuleName;
	}

	protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
	{
		_undoRedoListener.Attach();

		// The result is used without a null check, so a device must already be selected.
		var device = _businessStateMachineClient.GetSelectedDevice();

		// Maps the device type id to a view model. Two of the ids share PanelsMasterViewModel, and
		// the third uses MasterViewModel. Any other id gives null.
		MasterViewModelBase? viewModel = device.DeviceTypeId switch
		{
			"SinumerikOne" => SinumerikOneViewModel(device),
			"SinumerikMc" => SinumerikMcViewModel(),
			"Sinumerik828D" => Sinumerik828DViewModel(device),
			_ => null
		};

		// On an unknown device type, the method returns after the undo/redo listener was attached
		// and before the container is touched.
		if (viewModel == null)
			return;

		// The order is reset, then new content, then refresh, so the container drops its previous
		// state before showing the new view model.
		_masterViewModel!.Reset();
		_masterViewModel.Content = viewModel;
		_masterViewModel.Refresh();

		// A new persistence factory is built per selection, bound to the device selected at this
		// moment.
		var persistenceFactory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localizationService,
			_solutionGraphAppComponent, _productService, _messenger);

		// UpdatedExternally is called only after Activate, once the shared handler holds this
		// selection's view model, persistence factory and device.
		_updateHandler.Activate(viewModel, persistenceFactory, device);
		_updateHandler.UpdatedExternally();
	}

	protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
	{
		// Mirrors the Attach in OnAppModuleSelectedState. The container is reset but keeps its
		// registration with navigation.
		_undoRedoListener.Detach();
		_masterViewModel!.Reset();
	}

	private void InitConfigurator(INavigationManager navigationManager)
	{
		// ??= keeps the existing container if Initialize runs again, though RegisterModule is
		// still called every time.
		_masterViewModel ??= new MasterContainerViewModel(ApplicationModuleName, IsVisible);
		navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
	}

	/// <summary>
	/// Its data provider comes from the factory for this device's type id. The device-specific part
	/// is the PanelFilter passed as the last argument.
	/// </summary>
	private PanelsMasterViewModel SinumerikOneViewModel(Device device)
	{
		var provider = _dataProviderFactory.CreateSinumerikDataProvider(device.DeviceTypeId);
		return new PanelsMasterViewModel(_updateHandler, _localizationService, provider, _popupService,
			_sinumerikPopupService, _dialogService, _textProvider, _commercialService, _technicalCompareService, new SinumerikOne.Panels.PanelFilter(_updateHandler, provider));
	}

	/// <summary>
	/// Takes no device. Its data comes from a catalog provider built from the product service, the
	/// locale component and the cable loader, not from the factory.
	/// </summary>
	private MasterViewModel SinumerikMcViewModel()
	{
		var dataProvider = new CatalogDataProvider(_productService, _localeAppComponent, _cableLoader);
		return new MasterViewModel(_updateHandler, _localizationService, dataProvider, _sinumerikPopupService, _productService);
	}

	/// <summary>
	/// Same construction as SinumerikOneViewModel except for the PanelFilter type, and both filters
	/// receive the shared update handler and this provider.
	/// </summary>
	private PanelsMasterViewModel Sinumerik828DViewModel(Device device)
	{
		var provider = _dataProviderFactory.CreateSinumerikDataProvider(device.DeviceTypeId);
		return new PanelsMasterViewModel(_updateHandler, _localizationService, provider, _popupService,
			_sinumerikPopupService, _dialogService, _textProvider, _commercialService, _technicalCompareService, new Sinumerik828D.Panels.PanelFilter(_updateHandler, provider));
	}
}
