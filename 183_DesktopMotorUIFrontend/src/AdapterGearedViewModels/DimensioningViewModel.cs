/*
 * Builds and coordinates the motor-dimensioning screen for adapter-geared motors out of several
 * child view models that all share one axis and one change observer. The constructor only stores
 * the injected services and hands the axis, navigator and dimensioning module id to the base
 * class. Initialize then creates every child, wires the two motor-selection events and initializes
 * the children, and Deinitialize tears them down again. The list of suitable motors and the
 * selected-base-type panel are kept exclusive: when either reports a chosen motor, the other
 * clears its UI selection and the details panel shows that motor. A command opens a modal
 * order-number search dialog that is built anew for each use.
 */
using System;
using System.ComponentModel.Design;
using System.Windows;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Factories;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
	/// <summary>
	/// Parent view model of the screen; it passes the injected services on to its children and
	/// handles only the selection events between them.
	/// </summary>
	public sealed class DimensioningViewModel : NavigatableViewModelBase
	{
		/// <summary>
		/// Passed unchanged to the selected-base-type, details, dim-specs and search-related
		/// children so that they all read the same toggle state.
		/// </summary>
		public IFeatureToggleState FeatureToggleState { get; }

		/// <summary>
		/// The child view model fields stay null until Initialize runs. The event handlers and
		/// OnOpenSearchDialog rely on them being set, so Initialize must be called first.
		/// </summary>
		private SelectedBaseTypeViewModel _selectedBaseTypeViewModel;
		/// <summary>
		/// Declared with the abstract list type, but Initialize always assigns an
		/// AdapterGearedListViewModel that runs the find-suitable-motors service.
		/// </summary>
		private AbstractBaseTypeListViewModel<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData> _baseTypeListViewModel;
		private AdapterGearedDetailsViewModel _detailsViewModel;
		private MotorRequirementsViewModel _motorRequirementsViewModel;
		private DimSpecsViewModel _dimSpecsViewModel;
		private DimensioningHeaderViewModel _dimensioningHeaderViewModel;
		/// <summary>
		/// Replaced with a new instance every time the search dialog opens and deinitialized once
		/// the modal call returns.
		/// </summary>
		private AdapterGearedSearchOrderNumberDialogViewModel _adapterGearedSearchOrderNumberDialogViewModel;
		private ProductArticlesViewModel _productArticlesViewModel;

		/// <summary>
		/// Used with a null-conditional call when showing the search dialog. If it is null, the
		/// dialog is still created and initialized but never shown.
		/// </summary>
		private readonly ISizerPluginPopUpService _popupService;
		private readonly IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult> _findSuitableMotors;
		private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getMotorDetails;
		private readonly IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> _getProductSeriesFilter;
		private readonly IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> _getGearboxSeriesFilterService;
		private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;
		private readonly IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult> _getAvailableAdapterGearedMotor;
		private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
		private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>_getTorqueFactorService;
		private readonly ISizerDesktopGlobalization _globalization;
		private readonly IStatisticService _statisticService;
		private readonly ISizerNavigationService _navigationService;
		private readonly ISizerModuleNameResolver _moduleNameResolver;
		private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
		private readonly IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> _findAdapterGearedMotorByOrderNumber;
		private readonly ISS_GetImageId _getImageId;
		private readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> _getUpdatedSelectedMotorBaseType;
		private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
		private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
		private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
		private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
		private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory;
		private readonly IDimSpecDataProvider _dimSpecDataProvider;
		private readonly INonGearedInfoExtractor<MotorInfo> _nonGearedArticleInfoExtractor;
		private readonly IAdapterGearedInfoExtractor<GearboxAndAdapterInfo> _adapterAndGearBoxArticleInfoExtractor;
		/// <summary>
		/// Forwarded only to the details view model as its bearing-lifetime switch.
		/// </summary>
		private readonly bool _isEnableBearingLifetime;
		private readonly IDownloadableDatasheet _downLoadableDataSheetLink;
		private readonly IRampUpController _rampUpController;
		private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
		private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
		private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;
		/// <summary>
		/// The shared axis that every child receives. ProductArticlesController receives it cast to
		/// IReadOnlyAxis.
		/// </summary>
		private readonly IAxis _axis;
		private readonly IChangeObserver _changeObserver;

		/// <summary>
		/// Used once, when the dim-specs view model is built in Initialize.
		/// </summary>
		private ISS_UpdateArticles UpdateArticles { get; }
		/// <summary>
		/// Used only by the UpdateArticlesControllerStrategy created for the dim-specs view model.
		/// </summary>
		private IConfigurator Configurator { get; }
		/// <summary>
		/// Public because it also feeds MotorRequirementsViewModel, which Initialize creates from
		/// it.
		/// </summary>
		public IRequirementsForMotorController<RequirementsForMotor> RequirementsForMotorController { get; }

		/// <summary>
		/// Passed to the selected-base-type view model during Initialize.
		/// </summary>
		public IProductMigrator ProductMigrator { get; }
		private ISizerLogger Logger { get; }

		/// <summary>
		/// Creates no child view models and subscribes to no events. All of that waits until
		/// Initialize.
		/// </summary>
		public DimensioningViewModel(ISizerPluginPopUpService popupService, IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult> findSuitableMotors, IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getMotorDetails, IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService, IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService, IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService, IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult> getAvailableAdapterGearedMotor, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,IAxis axis, IChangeObserver changeObserver, ISizerDesktopGlobalization globalization, IStatisticService statisticService, IFeatureToggleState featureToggleState, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration, IServiceBase<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult> findAdapterGearedMotorByOrderNumber, ISS_GetImageId getImageId, ISizerNavigator sizerNavigator, IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType, ISS_UpdateArticles updateArticles, IConfigurator configurator, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IConfigInputBuilderFactory configInputBuilderFactory, IConfigurationResultsProviderFactory configResultsProviderFactory, bool enableBearingLifetime, IMechanicalSystemDataFactory mechanicalSystemDataFactory, ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory, IDimSpecDataProvider dimSpecDataProvider, INonGearedInfoExtractor<MotorInfo> nonGearedArticleInfoExtractor, IAdapterGearedInfoExtractor<GearboxAndAdapterInfo> adapterAndGearBoxArticleInfoExtractor, IRequirementsForMotorController<RequirementsForMotor> requirementsForMotorController, IDownloadableDatasheet downLoadableDataSheetLink, IRampUpController rampUpController, IProductMigrator productMigrator, ISizerLogger logger, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService, ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory)
			: base(axis, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.MotorDimension)
		{
			_axis = axis;
			_changeObserver = changeObserver;

			_popupService = popupService;
			_findSuitableMotors = findSuitableMotors;
			_getMotorDetails = getMotorDetails;
			_getProductSeriesFilter = getMotorSeriesFilterService;
			_getGearboxSeriesFilterService = getGearboxSeriesFilterService;
			_getDetails4Developer = getDetails4DeveloperService;
			_getAvailableAdapterGearedMotor = getAvailableAdapterGearedMotor;
			_getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
			_getTorqueFactorService = getTorqueFactorService;
			_globalization = globalization;
			_statisticService = statisticService;
			_navigationService = navigationService;
			_moduleNameResolver = moduleNameResolver;
			_startConfiguration = startConfiguration;
			_findAdapterGearedMotorByOrderNumber = findAdapterGearedMotorByOrderNumber;
			_getImageId = getImageId;
			_getUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
			_loadDataProviderFactory = loadDataProviderFactory;
			_configInputBuilderFactory = configInputBuilderFactory;
			_configResultsProviderFactory = configResultsProviderFactory;
			_isEnableBearingLifetime = enableBearingLifetime;
			_mechanicalSystemDataFactory = mechanicalSystemDataFactory;
			_cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
			_dimSpecDataProvider = dimSpecDataProvider;
			_nonGearedArticleInfoExtractor = nonGearedArticleInfoExtractor;
			_adapterAndGearBoxArticleInfoExtractor = adapterAndGearBoxArticleInfoExtractor;
			_downLoadableDataSheetLink = downLoadableDataSheetLink;
			FeatureToggleState = featureToggleState;

			UpdateArticles = updateArticles;
			Configurator = configurator;
			RequirementsForMotorController = requirementsForMotorController;
			_rampUpController = rampUpController;
			_auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
			_createLoadCycleService = createLoadCycleService;
			_createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;

            ProductMigrator = productMigrator;
			Logger = logger;
		}

		#region Public properties

		/// <summary>
		/// Each child property setter goes through the base class's SetProperty, and Initialize
		/// assigns the children through these setters. The event handlers and Deinitialize read the
		/// backing fields directly.
		/// </summary>
		public SelectedBaseTypeViewModel SelectedBaseTypeViewModel
		{
			get => _selectedBaseTypeViewModel;
			set => SetProperty(ref _selectedBaseTypeViewModel, value);
		}

		public AbstractBaseTypeListViewModel<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData> BaseTypeListViewModel
		{
			get => _baseTypeListViewModel;
			set => SetProperty(ref _baseTypeListViewModel, value);
		}

		public AdapterGearedDetailsViewModel DetailsViewModel
		{
			get => _detailsViewModel;
			set => SetProperty(ref _detailsViewModel, value);
		}

		public MotorRequirementsViewModel MotorRequirementsViewModel
		{
			get => _motorRequirementsViewModel;
			set => SetProperty(ref _motorRequirementsViewModel, value);
		}

		public DimSpecsViewModel DimSpecsViewModel
		{
			get => _dimSpecsViewModel;
			set => SetProperty(ref _dimSpecsViewModel, value);
		}

		public DimensioningHeaderViewModel DimensioningHeaderViewModel
		{
			get => _dimensioningHeaderViewModel;
			set => SetProperty(ref _dimensioningHeaderViewModel, value);
		}

		public ProductArticlesViewModel ProductArticlesViewModel
		{
			get => _productArticlesViewModel;
			set => SetProperty(ref _productArticlesViewModel, value);
		}

		/// <summary>
		/// Stays null until Initialize creates it. The private setter means only this class can
		/// replace it.
		/// </summary>
		public DelegateCommand OpenSearchDialogCommand { get; private set; }

		#endregion Public properties

		/// <summary>
		/// Handles a selection in the list of suitable motors. If the event args are not
		/// MotorSelectionChangedEventArgs, args is null and the details panel is simply given a
		/// null motor.
		/// </summary>
		private void OnMotorSelectionChanged_BaseTypeListViewModel(object sender, EventArgs e)
		{
			var args = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;
			// The selected-base-type panel is cleared when the list item carries a motor, and also
			// when it is a hint item even with no motor. For example, a hint item whose
			// MotorBaseType is null still clears that panel, and the details panel then receives
			// null.
			var resetMotorSelection = args?.BaseTypeListItemViewModel?.MotorBaseType != null || args?.BaseTypeListItemViewModel?.IsHintItem == true;
			if (resetMotorSelection)
			{
				_selectedBaseTypeViewModel.ClearMotorSelection4Ui();
			}

			// The list path passes false for both flags, while the selected-base-type path passes
			// true for both. That is the only difference in how each source drives the details
			// panel.
			DetailsViewModel.SetMotorToShowDetails(args?.BaseTypeListItemViewModel?.MotorBaseType, false, false);
		}

		/// <summary>
		/// Handles a selection in the selected-base-type panel. Unlike the list handler, hint items
		/// are not considered here: the list is cleared only when a motor base type is present.
		/// </summary>
		private void OnMotorSelectionChanged_SelectedBaseTypeViewModel(object sender, EventArgs e)
		{
			var args = e as MotorSelectionChangedEventArgs<BaseTypeListItemViewModel>;
			// Null args, a null item or an item without a motor all give false here. In that case
			// the list keeps its selection, but the details panel still receives null.
			var resetMotorSelection = args?.BaseTypeListItemViewModel?.MotorBaseType != null;
			if (resetMotorSelection)
			{
				_baseTypeListViewModel.ClearMotorSelection4Ui();
			}

			DetailsViewModel.SetMotorToShowDetails(args?.BaseTypeListItemViewModel?.MotorBaseType, true, true);
		}

		#region Initialize, Deinitialize

		/// <summary>
		/// Setup must run in this order: construct all children, subscribe the handlers, then
		/// initialize the children. Both handlers use DetailsViewModel and the other child's field,
		/// so those must exist before any child's Initialize can raise a selection event.
		/// </summary>
		public override void Initialize()
		{
			// The command is created here and not in the constructor, so binding to it before
			// Initialize yields null.
			OpenSearchDialogCommand = new DelegateCommand(OnOpenSearchDialog, OnOpenSearchDialogCanExecute);
			DimensioningHeaderViewModel = new DimensioningHeaderViewModel(_axis);
			// The selected-base-type panel gets the details, availability, start-configuration,
			// factor and update services, as well as the shared axis and observer that keep it in
			// step with the other children.
			SelectedBaseTypeViewModel = new SelectedBaseTypeViewModel(
				_getMotorDetails,
				_getAvailableAdapterGearedMotor,
				_startConfiguration,
				_getDefaultFactorsForSimpleSelection,
				_getTorqueFactorService,
				_axis,
				_changeObserver,
				_globalization,
				_popupService,
				_getUpdatedSelectedMotorBaseType,
				_loadDataProviderFactory,
				_configResultsProviderFactory,
				_auxiliaryInterfacesFactory,
				ProductMigrator,
				_configInputBuilderFactory,
				FeatureToggleState,
				Logger,
				_statisticService);

			// This subscription is never removed in Deinitialize. Calling Initialize again creates
			// a new child and subscribes again on that new instance.
			SelectedBaseTypeViewModel.MotorSelectionChanged += OnMotorSelectionChanged_SelectedBaseTypeViewModel;

			// Builds the list of suitable adapter-geared motors from the find service together
			// with the product-series and gearbox-series filter services.
			BaseTypeListViewModel = new AdapterGearedListViewModel(_findSuitableMotors, _getProductSeriesFilter, _getGearboxSeriesFilterService,
				_startConfiguration, _getDefaultFactorsForSimpleSelection,
				_axis, _changeObserver, _globalization, _statisticService, _popupService, _navigationService, _moduleNameResolver, _loadDataProviderFactory, _auxiliaryInterfacesFactory, _configInputBuilderFactory, Logger);

			BaseTypeListViewModel.MotorSelectionChanged += OnMotorSelectionChanged_BaseTypeListViewModel;

			// Apart from the injected services, the details panel gets fixed false arguments for
			// this screen. Only the bearing-lifetime flag comes from the constructor.
			DetailsViewModel = new AdapterGearedDetailsViewModel(
				_popupService,
				_getMotorDetails,
				_getDetails4Developer,
				_getDefaultFactorsForSimpleSelection,
				_axis,
				_changeObserver,
				false,
				false,
				false,
				_globalization,
				false,
				_configResultsProviderFactory,
				_loadDataProviderFactory,
				_auxiliaryInterfacesFactory,
				_mechanicalSystemDataFactory,
				_isEnableBearingLifetime,
				_rampUpController,
				FeatureToggleState,
				Logger);

			MotorRequirementsViewModel = new MotorRequirementsViewModel(RequirementsForMotorController, _globalization);

			// The UpdateArticlesControllerStrategy reads the axis's motor and frequency converter
			// once, when Initialize runs, and hands them to the strategy together with the
			// configurator.
			DimSpecsViewModel = new DimSpecsViewModel(_axis, _changeObserver, _popupService, _globalization, UpdateArticles, new UpdateArticlesControllerStrategy(_axis.GetMotor(), _axis.GetFrequencyConverter(), Configurator, false, true), _configInputBuilderFactory, _cuNewUpdateArticleControllerFactory, _dimSpecDataProvider, FeatureToggleState, Logger, _auxiliaryInterfacesFactory, _createLoadCycleService, _createLoadCycleStateControllerStrategyFactory);

			DimensioningHeaderViewModel = new DimensioningHeaderViewModel(_axis);
			// The explicit cast throws InvalidCastException if the injected axis does not
			// implement IReadOnlyAxis.
			ProductArticlesViewModel = new ProductArticlesViewModel(_globalization, new ProductArticlesController((IReadOnlyAxis)_axis, _changeObserver), _downLoadableDataSheetLink);

			// Children are initialized only after all of them exist, with the details panel first
			// so that it is ready before the selection sources start.
			_detailsViewModel.Initialize();
			_selectedBaseTypeViewModel.Initialize();
			_baseTypeListViewModel.Initialize();
			_motorRequirementsViewModel.Initialize();
			_dimSpecsViewModel.Initialize();
			DimensioningHeaderViewModel.Initialize();
			ProductArticlesViewModel.Initialize();
		}
		
		/// <summary>
		/// Every call is null-conditional, so children that were never created are skipped.
		/// Deinitialize can therefore run even if Initialize did not finish.
		/// </summary>
		public override void Deinitialize()
		{
			// The MotorSelectionChanged handlers stay attached. Only the children's own
			// Deinitialize runs here.
			_selectedBaseTypeViewModel?.Deinitialize();
			_baseTypeListViewModel?.Deinitialize();
			_detailsViewModel?.Deinitialize();
			_motorRequirementsViewModel?.Deinitialize();
			_dimSpecsViewModel?.Deinitialize();
			DimensioningHeaderViewModel?.Deinitialize();
            ProductArticlesViewModel?.Deinitialize();
		}

		/// <summary>
		/// Builds a fresh search view model on every call with the order-number lookup, image-id
		/// and article-info extractor services. It initializes the view model, shows it modally and
		/// deinitializes it afterwards.
		/// </summary>
		public void OnOpenSearchDialog()
		{
			_adapterGearedSearchOrderNumberDialogViewModel = new AdapterGearedSearchOrderNumberDialogViewModel(_axis, _findAdapterGearedMotorByOrderNumber, _getDefaultFactorsForSimpleSelection, _getImageId, _globalization, _configInputBuilderFactory, _auxiliaryInterfacesFactory, _nonGearedArticleInfoExtractor, _adapterAndGearBoxArticleInfoExtractor, Logger);
			_adapterGearedSearchOrderNumberDialogViewModel.Initialize();

			// The header Close button is bound to the dialog's CancelCommand, so closing the
			// window behaves the same as pressing Cancel.
			var dialogDefinition = new SizerPopupDefinition
			{
				Content = _adapterGearedSearchOrderNumberDialogViewModel,
				Size = SizerPopUpSize.Medium,
				Position = SizerPopUpPosition.Center,
				TitleTextId = "ID_Search_Title",
				Buttons = SizerPopupFooterButtons.Cancel | SizerPopupFooterButtons.Ok,
				HeaderButtons = SizerPopupHeaderButtons.Close,
				OkCommand = _adapterGearedSearchOrderNumberDialogViewModel.OkCommand,
				CancelCommand = _adapterGearedSearchOrderNumberDialogViewModel.CancelCommand,
				CloseCommand = _adapterGearedSearchOrderNumberDialogViewModel.CancelCommand
			};

			// Deinitialize runs as soon as ShowModal returns, or right away if there is no popup
			// service.
			_popupService?.ShowModal(dialogDefinition);
			_adapterGearedSearchOrderNumberDialogViewModel.Deinitialize();
		}

		/// <summary>
		/// Always returns true, so the search command is enabled whenever it exists.
		/// </summary>
		public bool OnOpenSearchDialogCanExecute()
		{
			return true;
		}
		
		#endregion Initialize, Deinitialize
	}
}
