/*
 * Shows the geared motors that suit an axis as a list, and turns the user's choice into a base
 * type solution on the controller. Nothing is built in the constructor. Initialize creates the
 * gear controller, its strategies and state machines, subscribes to the controller's events, and
 * only then initializes the controller. After that, result events rebuild the list items from the
 * controller's suitable motor data, and input events copy the optimal-ratio flag back into the
 * view. Every Controller access casts the base class field that Initialize sets, so Initialize
 * must run before the other members and before Deinitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.Common.Models.Factory;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// Geared variant of the base type list view model, with the find-suitable-geared-motors
    /// service and its input and result types, listing MotorBaseTypeData entries.
    /// </summary>
    public class GearListViewModel : AbstractBaseTypeListViewModel<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>,
        FindSuitableGearedMotorsInput,
        FindSuitableGearedMotorsResult,
        MotorBaseTypeData>
    {
        /// <summary>
        /// Null until Initialize creates it, so any use through the field before then would fail.
        /// </summary>
        private ProductFilterViewModel _filterViewModel;

        /// <summary>
        /// Held only so that Initialize can hand it to the GearBaseTypeListController it creates.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

        /// <summary>
        /// Backing field for ShowOptimalRatioOnly; it mirrors the controller's optimal-ratio flag
        /// once Initialize has read it.
        /// </summary>
        private bool _showOptimalRatioOnly;

        private readonly IFeatureToggleState _featureToggleState;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

        /// <summary>
        /// Stores the dependencies and forwards the shared ones to the base class; the controller,
        /// strategies and state machines are created later in Initialize.
        /// </summary>
        public GearListViewModel(
            IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult> findSuitableGearedMotors,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
                getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>
                getGearboxSeriesFilterService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult>
                startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
                getDefaultFactorsForSimpleSelection,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            IStatisticService statisticService,
            ISizerPluginPopUpService pluginPopupService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFeatureToggleState featureToggleState,
            Siemens.Sizer.Logging.Interfaces.ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(getMotorSeriesFilterService, getGearboxSeriesFilterService, startConfiguration, axis,
                changeObserver,
                globalization, statisticService, pluginPopupService, navigationService, moduleNameResolver,
                findSuitableGearedMotors,
                logger)
        {
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            // Default until Initialize replaces it with the controller's stored flag.
            _showOptimalRatioOnly = true;
            _featureToggleState = featureToggleState;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
        }

        #region Overrides of BaseTypeListViewModelBase

        /// <summary>
        /// Always true, marking this list as one whose entries include a gearbox.
        /// </summary>
        public override bool HasGear
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Two-way link to the controller's optimal-ratio flag; the flag is read back from the
        /// controller in Initialize and OnInputChanged.
        /// </summary>
        public bool ShowOptimalRatioOnly
        {
            get => _showOptimalRatioOnly;
            set
            {
                // SetProperty returns false when the value is unchanged, so the controller is
                // written to only on a real change; copying the controller's own value back
                // therefore causes no second write.
                if (SetProperty(ref _showOptimalRatioOnly, value))
                {
                    Controller.SetOptimalRatioFlag(_showOptimalRatioOnly);
                }
            }
        }

        public ProductFilterViewModel FilterViewModel
        {
            get => _filterViewModel;
            set => SetProperty(ref _filterViewModel, value);
        }

        /// <summary>
        /// Casts the field that Initialize assigns; an instance of another type would throw
        /// InvalidCastException, and a null field gives null.
        /// </summary>
        protected GearBaseTypeListController Controller => (GearBaseTypeListController)_baseTypeListController;

        #region Command execution for filter, deletion, select motor

        /// <summary>
        /// Does nothing unless an item and its base type are selected.
        /// </summary>
        protected override void OnSelectMotorCommandExecute()
        {
            if (SelectedMotorBaseType == null)
            {
                return;
            }

            if (SelectedMotorBaseType.MotorBaseType == null)
            {
                return;
            }

            // The button is disabled before the lookup; within this code only Initialize sets it
            // back to true.
            SelectMotorButtonIsEnabled = false;
            // Finds the result entry whose MotorProductDataId, built from motor data id,
            // connection, gearbox full order number and an empty string, equals the selected id;
            // if no entry matches, the controller is not called.
            var motorOrDriveSystemData =
                _baseTypeListController.SuitableMotorData.OfType<GearedMotorOrDriveSystemData>().FirstOrDefault(x =>
                    SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId.Equals(new MotorProductDataId(x.MotorDataId, x.MotorCompleteDimensioningData.ProductData.OperationalData.Connection, x.GearBoxFullOrderNumber, "")));
            if (motorOrDriveSystemData != null)
            {
                // Sends the full order number with short options, the motor order number, the
                // gearbox order number, the series name, the selected id and the manufacturer
                // info.
                Controller.SetBaseTypeSolution(motorOrDriveSystemData.OrdernumberInclShortOptions,
                    motorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OrderNumberAndShortOptionsMerged.OrderNumber, motorOrDriveSystemData.GearBoxData.GearboxOrderNumber,
                    motorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName,
                    SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId, motorOrDriveSystemData.ManufacturerInfo);
            }
        }

        #endregion

        #region On/State changed

        /// <summary>
        /// Shows the "no motor products available" message only when the service succeeded but
        /// returned no data, using the result's context flags.
        /// </summary>
        protected override void OnStateChanged_ServiceSucceeded()
        {
            if (IsDataAvailable)
            {
                return;
            }

            ShowMsgNoMotorProductsAvailable(Controller.FindSuitableMotorsResult.ContextFlags);
        }

        /// <summary>
        /// Builds a fresh item list on each result change; with no data an empty list is assigned,
        /// so the old items are cleared.
        /// </summary>
        protected override void OnBaseTypesChanged(object sender, EventArgs e)
        {
            var baseTypeListItems = new List<BaseTypeListItemViewModel>();
            // Flags derived from the axis are shared by the model factory and every list item.
            var flags = AbstractBaseTypeListController<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData>.GetRelevantFlags(Axis);
            var converterDataProvider =
                _auxiliaryInterfacesFactory.ConverterDataProviderFactory.GetConverterDataProvider(
                    Axis.Id);

            if (IsDataAvailable)
            {
                foreach (var motor in _baseTypeListController.SuitableMotorData)
                {
                    // Each suitable motor is turned into a UI model with the axis converter data,
                    // the flags, the globalization, the feature toggles and the efficiency class.
                    var baseTypeModel = UIModelFactory.CreateModelWith(motor, converterDataProvider, flags,
                        Globalization, _featureToggleState, GetDimSpecEfficiencyClass());
                    // Items start unselected and are initialized before being added.
                    var item = new BaseTypeListItemViewModel(baseTypeModel, flags,
                            StartConfiguration, null, _configInputBuilderFactory,
                            Logger,
                            StatisticService)
                        { IsMotorSelected = false };
                    item.Initialize();
                    baseTypeListItems.Add(item);
                }
            }

            // Exactly 50 items gets one extra item built with true, so 50 results give 51 entries,
            // while 49 or 51 results get none.
            if (baseTypeListItems.Count == 50)
            {
                baseTypeListItems.Add(new BaseTypeListItemViewModel(true));
            }
            // Replaces the whole collection rather than editing it in place.
            MotorBaseTypes = baseTypeListItems;
        }

        /// <summary>
        /// The base handling runs first; the null guard skips the flag sync if Initialize has not
        /// yet created the controller.
        /// </summary>
        protected override void OnInputChanged(object sender, EventArgs e)
        {
            base.OnInputChanged(sender, e);

            if (_baseTypeListController == null)
            {
                return;
            }

            // Goes through the property setter; an equal value is ignored, so no write goes back
            // to the controller.
            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();
        }

        #endregion

        #region Initialization/deinitialization

        /// <summary>
        /// Order matters: components, event subscriptions, controller initialization, sorting,
        /// filter view model, commands, initial values, child state machines, and finally the
        /// select button.
        /// </summary>
        public override void Initialize()
        {
            #region Create necessary components

            BaseTypeListErrorViewModel = new BaseTypeListErrorViewModel(NavigationService, ModuleNameResolver);
            BaseTypeListErrorViewModel.Initialize();
            StartConfigurationControllerStrategy = new StartConfigurationMotorSelectorControllerStrategy(Axis,
                DetailedConfigurationProductType.GearedMotor, CultureInfo, _configInputBuilderFactory);

            // Wraps the start configuration service with its strategy so the service's state
            // changes are driven through the state machine.
            StartConfigurationControllerStateMachine =
                new ControllerStateMachine<
                    IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                    StartConfigurationInput,
                    StartConfigurationResult>(StartConfiguration, StartConfigurationControllerStrategy,
                    Logger);

            SuitableMotorsControllerStrategy = new SuitableGearedMotorsControllerStrategy(Axis, ChangeObserver, _loadDataProviderFactory, _auxiliaryInterfacesFactory);
            FindSuitableMotorsControllerStateMachine = new ControllerStateMachine<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>,
                FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>(FindSuitableMotors, SuitableMotorsControllerStrategy, Logger);
            // The controller receives both strategies, so it must be created after them.
            _baseTypeListController = new GearBaseTypeListController(Axis, StartConfigurationControllerStrategy,
                SuitableMotorsControllerStrategy, ChangeObserver, _getDefaultFactorsForSimpleSelection, _auxiliaryInterfacesFactory);

            #endregion

            #region Subscribe to events from controller

            // Handlers are attached before Controller.Initialize, so events raised while it
            // initializes reach them.
            Controller.NavigationInformationChanged += OnNavigationInformationChanged;
            Controller.StartConfigurationStateChanged += OnStartConfigurationStateChanged;
            Controller.FindSuitableMotorsResultChanged += OnBaseTypesChanged;
            Controller.FindSuitableMotorsInputChanged += OnInputChanged;
            Controller.ActiveFilterCount += OnActiveFilterCountChanged;
            Controller.ProgressChanged += OnProgressChanged;
            Controller.FindSuitableMotorsServiceStateChanged += OnStateChanged;

            Controller.Initialize();
            #endregion

            #region Initialize sorting properties

            // If Axis is null, a null gearbox category is passed to the sorting provider.
            SortingCriteriaList =
                SortingCriteriaProvider.GetSortingCriteria4GearedMotor(
                    Axis?.GetPortfolioSettings().GetGearboxCategory(),
                    _baseTypeListController.MotorSolution);

            #endregion

            #region create and initialize sub viewmodels

            FilterViewModel = new ProductFilterViewModel(Axis, ChangeObserver, GetProductSeriesFilter,
                GetGearboxSeriesFilter);

            #endregion

            #region Create commands

            FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
            DeleteAllFilterCommand =
                new DelegateCommand(OnDeleteAllFilterCommandExecute, OnDeleteAllFilterCommandCanExecute);
            SelectMotorCommand = new DelegateCommand(OnSelectMotorCommandExecute, OnSelectMotorCommandCanExecute);

            #endregion

            #region Set initial values for properties and state

            // Selects the index whose key equals the controller's criterion; with no match the
            // index stays unchanged, and with duplicate keys the last one wins.
            var sortingCriteriaSelectedInController = _baseTypeListController.GetBaseTypeListSortingCriteria();

            for (int i = 0; i < SortingCriteriaList.Count; i++)
            {
                if (sortingCriteriaSelectedInController == SortingCriteriaList[i].Key)
                {
                    SortingCriteriaSelectedIndex = i;
                }
            }

            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();

            #endregion

            #region Initialize child state machines

            // The child state machines are started only after the controller and its subscriptions
            // are in place.
            FindSuitableMotorsControllerStateMachine?.Initialize();
            StartConfigurationControllerStateMachine.Initialize();

            // Uses the instance created above through FilterViewModel.
            _filterViewModel.Initialize();

            #endregion
            SelectMotorButtonIsEnabled = true;
        }

        /// <summary>
        /// The base handler runs first, then the product filters are cleared and the cleared state
        /// is written to the adapter.
        /// </summary>
        protected override void OnDeleteAllFilterCommandExecute()
        {
            base.OnDeleteAllFilterCommandExecute();
            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }

        /// <summary>
        /// Stops the state machines first, then removes the same handlers Initialize added before
        /// deinitializing the controller; the unguarded Controller calls require Initialize to have
        /// run.
        /// </summary>
        public override void Deinitialize()
        {
            FindSuitableMotorsControllerStateMachine?.Deinitialize();
            StartConfigurationControllerStateMachine?.Deinitialize();

            // Unsubscribe from events from controller
            Controller.NavigationInformationChanged -= OnNavigationInformationChanged;
            Controller.StartConfigurationStateChanged -= OnStartConfigurationStateChanged;
            Controller.FindSuitableMotorsResultChanged -= OnBaseTypesChanged;
            Controller.FindSuitableMotorsInputChanged -= OnInputChanged;
            Controller.ActiveFilterCount -= OnActiveFilterCountChanged;
            Controller.ProgressChanged -= OnProgressChanged;
            Controller.FindSuitableMotorsServiceStateChanged -= OnStateChanged;
            Controller.Deinitialize();
            _filterViewModel?.Deinitialize();
            BaseTypeListErrorViewModel.Deinitialize();
        }

        #endregion
    }
}
