/*
 * Lists the adapter-geared motor base types (motor plus gearbox) that suit the current axis and
 * lets the user select one. Initialize builds the controller strategies, the controller, three
 * state machines, the product filter view model and the commands, and subscribes to seven
 * controller events. Those events drive the rest: result changes rebuild the item list, input
 * changes restore the optimal-ratio flag, and a succeeded search with no data shows a message.
 * Selecting a motor looks up its data by id and hands its order numbers to the controller.
 * Deinitialize undoes the subscriptions and expects Initialize to have run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.Models.Factory;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Motor.UI.Printing;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.PlugIn.Types;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
    /// <summary>
    /// ViewModel for the suitable adapter gear motor view
    /// </summary>
    public class AdapterGearedListViewModel : AbstractBaseTypeListViewModel<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData>
    {
        #region Fields
        // StartConfiguration statemachine for gear box
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> _gearBoxAdapterStartConfigurationControllerStateMachine;
        // StartConfiguration controller strategy for gear box
        private StartConfigurationMotorSelectorControllerStrategy _gearBoxAdapterStartConfigurationControllerStrategy;
        // ViewModel for Product Filter
        private ProductFilterViewModel _filterViewModel;
        /// <summary>
        /// Not used by this class itself; it is only passed on to the controller created in
        /// Initialize.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        /// <summary>
        /// Also only forwarded to the suitable-motors strategy in Initialize.
        /// </summary>
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        /// <summary>
        /// Supplies both the converter data provider factory and the axis data factory, used in
        /// Initialize and again on every list rebuild.
        /// </summary>
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        /// <summary>
        /// Backing field for ShowOptimalRatioOnly; starts true and is later overwritten with the
        /// value held in the controller's input.
        /// </summary>
        private bool _showOptimalRatioOnly;
        #endregion

        #region Constructor
        public AdapterGearedListViewModel(
            IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult> findSuitableAdapterGearedMotors,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            IStatisticService statisticService,
            ISizerPluginPopUpService pluginPopupService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger)
            : base(
                getMotorSeriesFilterService,
                getGearboxSeriesFilterService,
                startConfiguration,
                axis,
                changeObserver,
                globalization,
                statisticService,
                pluginPopupService,
                navigationService,
                moduleNameResolver,
                findSuitableAdapterGearedMotors,
                logger)
        {
            // The constructor only stores dependencies; this class assigns the controller and
            // state machines in Initialize, so Controller cannot be used before that.
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            // Writes the field directly instead of the property, so the setter does not try to
            // call a controller that has not been created yet.
            _showOptimalRatioOnly = true;
        }
        #endregion

        #region Properties
        /// <summary>
        ///     With gearbox
        /// </summary>
        public override bool HasGear => true;

        /// <summary>
        ///     Flag to show only basetypes which have no gear ratio deviation to optimal gear ratio
        /// </summary>
        public bool ShowOptimalRatioOnly
        {
            get
            {
                return _showOptimalRatioOnly;
            }
            set
            {
                // SetProperty reports a change only when the value differs, so assigning the value
                // just read back from the controller does not write it to the controller again.
                if (SetProperty(ref _showOptimalRatioOnly, value))
                {
                    // Pushes the new flag into the controller's input; this requires Initialize to
                    // have created the controller.
                    Controller.SetOptimalRatioFlag(_showOptimalRatioOnly);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the filter view model.
        /// </summary>
        /// <value>
        ///     The filter view model.
        /// </value>
        public ProductFilterViewModel FilterViewModel 
        { 
            get { return _filterViewModel; }
            set { SetProperty(ref _filterViewModel, value); }
        }

        #endregion

        #region ControllerAccess

        /// <summary>
        /// Gets the controller.
        /// </summary>
        /// <value>
        /// The controller.
        /// </value>
        protected AdapterGearBaseTypeListController Controller => (AdapterGearBaseTypeListController) _baseTypeListController;

        #endregion
        #region EventHandlers
        
        /// <summary>
        ///     Method called if the command SelectMotorCommand is executed.
        ///     Calls the _controller to select a motor.
        /// </summary>
        protected override void OnSelectMotorCommandExecute()
        {
            // Both guards return before the button is disabled, so a click without a usable
            // selection leaves the button enabled.
            if (this.SelectedMotorBaseType == null) return;
            if (this.SelectedMotorBaseType.MotorBaseType == null) return;
            // Stays false until Initialize sets it true again.
            this.SelectMotorButtonIsEnabled = false;
            // Matches the selected row to the controller's data by DataId, ignoring entries that
            // are not AdapterGearedMotorBasetype. If nothing matches, no solution is set and the
            // button stays disabled.
            AdapterGearedMotorBasetype selectedAdapterGearMotor = _baseTypeListController.SuitableMotorData.OfType<AdapterGearedMotorBasetype>().FirstOrDefault(x => x.DataId.Equals(this.SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId));
            if (selectedAdapterGearMotor != null)
            {
                // Passes the motor order number with short options, the raw order number, the
                // gearbox order number, the series, the selected id and the manufacturer info for
                // both motor and gearbox.
                Controller.SetBaseTypeSolution(
                    selectedAdapterGearMotor.MotorOrderNumberInclShortOptions,
                    selectedAdapterGearMotor.OrderNumberRaw,
                    selectedAdapterGearMotor.GearboxOrderNumber,
                    selectedAdapterGearMotor.Series,
                    this.SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId,
                    selectedAdapterGearMotor.MotorManufacturerInfo,
                    selectedAdapterGearMotor.GearboxManufacturerInfo);
            }
        }

        protected override void OnDeleteAllFilterCommandExecute()
        {
            // The base filters are cleared first; then the product filters are reset to the
            // adapter setting. _filterViewModel is created in Initialize, so this relies on
            // Initialize having run.
            base.OnDeleteAllFilterCommandExecute();

            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }
        #endregion

        #region Methods

        protected override void OnStateChanged_ServiceSucceeded()
        {
            // A message is shown only when the search succeeded but returned no data; it uses the
            // context flags of the controller's current result.
            if (IsDataAvailable)
                return;

            ShowMsgNoMotorProductsAvailable(Controller.FindSuitableMotorsResult.ContextFlags);
        }

        protected override void OnBaseTypesChanged(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on each result change; with no data, MotorBaseTypes
            // becomes an empty list.
            List<BaseTypeListItemViewModel> itemModels = new List<BaseTypeListItemViewModel>();
            // Flags are computed once per rebuild from the axis and shared by every item.
            UIModelAccessFlags flags = AbstractBaseTypeListController<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData>.GetRelevantFlags(Axis);
            IConverterDataProvider converterDataProvider = _auxiliaryInterfacesFactory.ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id);

            if (IsDataAvailable)
            {
                foreach (IMotorListSortable motor in _baseTypeListController.SuitableMotorData)
                {
                    // Each item wraps a UI model built from one motor entry with the shared
                    // converter provider and flags. It is created unselected and initialized
                    // before it is added.
                    BaseTypeListItemViewModel itemModel = new BaseTypeListItemViewModel(
                        UIModelFactory.CreateModelWith(motor, converterDataProvider, flags, Globalization, null, GetDimSpecEfficiencyClass()),
                        flags, 
                        StartConfiguration, 
                        null, 
                        _configInputBuilderFactory,
                        Logger,
                        StatisticService)
                                                {
                                                    IsMotorSelected = false
                    };
                    itemModel.Initialize();
                    itemModels.Add(itemModel);
                }
            }

            // When exactly 50 items were built, one extra item constructed with true is appended,
            // giving 51 entries. With 49 or 51 source entries nothing is added.
            if (itemModels.Count == 50)
            {
                itemModels.Add(new BaseTypeListItemViewModel(true));
            }

            // Assigning replaces the whole collection rather than updating items in place.
            MotorBaseTypes = itemModels;
        }

        protected override void OnInputChanged(object sender, EventArgs e)
        {
            // The base handling runs first. The null check covers input events that arrive before
            // Initialize has created the controller.
            base.OnInputChanged(sender, e);

            if (_baseTypeListController == null) return;

            // Fetch current retain value since shared input object gets recreated each time any input changes happen.
            // IMPORTANT: This may cause issues if other fields of main list view model also require restore from output input !
            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize()
        {
            // The error view model is created and initialized before the controller.
            BaseTypeListErrorViewModel = new BaseTypeListErrorViewModel(
                NavigationService,
                ModuleNameResolver);
            BaseTypeListErrorViewModel.Initialize();

            // initialize controller strategy
            StartConfigurationControllerStrategy = new StartConfigurationMotorSelectorControllerStrategy(
                Axis,
                DetailedConfigurationProductType.MotorForAdapterGearedMotor,
                CultureInfo,
                _configInputBuilderFactory);

            // Built like the motor strategy above except for the gearbox product type; both
            // strategies share the config input builder factory.
            _gearBoxAdapterStartConfigurationControllerStrategy = new StartConfigurationMotorSelectorControllerStrategy(
                Axis,
                DetailedConfigurationProductType.GearBoxForAdapterGearedMotor,
                CultureInfo,
                _configInputBuilderFactory);

            // Receives the converter data provider factory, the load data provider factory, the
            // axis data factory and the change observer, all taken from the constructor.
            SuitableMotorsControllerStrategy = new SuitableAdapterGearedMotorsControllerStrategy(
                Axis,
                ChangeObserver,
                _auxiliaryInterfacesFactory.ConverterDataProviderFactory,
                _loadDataProviderFactory,
                _auxiliaryInterfacesFactory.AxisDataForMotorFactory);

            // initialize controller
            _baseTypeListController = new AdapterGearBaseTypeListController(
                Axis,
                StartConfigurationControllerStrategy,
                _gearBoxAdapterStartConfigurationControllerStrategy,
                SuitableMotorsControllerStrategy,
                ChangeObserver,
                _getDefaultFactorsForSimpleSelection,
                _auxiliaryInterfacesFactory);
            // All seven handlers are attached before Controller.Initialize, so events raised while
            // the controller initializes already reach this view model. Deinitialize detaches the
            // same seven.
            Controller.NavigationInformationChanged += this.OnNavigationInformationChanged;
            Controller.StartConfigurationStateChanged += this.OnStartConfigurationStateChanged;
            Controller.FindSuitableMotorsResultChanged += this.OnBaseTypesChanged;
            Controller.FindSuitableMotorsInputChanged += this.OnInputChanged;
            Controller.ActiveFilterCount += this.OnActiveFilterCountChanged;
            Controller.ProgressChanged += this.OnProgressChanged;
            Controller.FindSuitableMotorsServiceStateChanged += this.OnStateChanged;

            Controller.Initialize();

            // Both start-configuration state machines use the same StartConfiguration service but
            // differ in strategy: one is for the motor, one for the gearbox.
            StartConfigurationControllerStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(
                StartConfiguration,
                StartConfigurationControllerStrategy,
                Logger);

            _gearBoxAdapterStartConfigurationControllerStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(
                StartConfiguration,
                _gearBoxAdapterStartConfigurationControllerStrategy,
                Logger);

            FindSuitableMotorsControllerStateMachine = new ControllerStateMachine<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>, FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>(
                FindSuitableMotors,
                SuitableMotorsControllerStrategy,
                Logger);

            // Sorting criteria depend on the gearbox category from the axis portfolio settings
            // (null when Axis is null) and on the controller's motor solution, so this must come
            // after the controller is created.
            SortingCriteriaList = SortingCriteriaProvider.GetSortingCriteria4GearedMotor(Axis?.GetPortfolioSettings().GetGearboxCategory(), _baseTypeListController.MotorSolution);

            // The filter view model uses the product and gearbox series filter services handed to
            // the base class.
            FilterViewModel = new ProductFilterViewModel(Axis, ChangeObserver, GetProductSeriesFilter, GetGearboxSeriesFilter);
            FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
            DeleteAllFilterCommand = new DelegateCommand(OnDeleteAllFilterCommandExecute, OnDeleteAllFilterCommandCanExecute);
            SelectMotorCommand = new DelegateCommand(OnSelectMotorCommandExecute, OnSelectMotorCommandCanExecute);

            // Selects the index whose key equals the controller's stored criterion. For keys [A,
            // B, C] with B stored, the index becomes 1. If several keys match, the last one wins;
            // if none match, the index is left unchanged.
            var sortingCriteria = _baseTypeListController.GetBaseTypeListSortingCriteria();
            for (var i = 0; i < SortingCriteriaList.Count; i++)
            {
                if (sortingCriteria == SortingCriteriaList[i].Key)
                {
                    SortingCriteriaSelectedIndex = i;
                }
            }

            // Fetch from input, since controller might have no valid input yet
            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();

            // The state machines start only after the controller, commands and flag are set up, so
            // state changes raised during their initialization find everything in place.
            FindSuitableMotorsControllerStateMachine?.Initialize();
            StartConfigurationControllerStateMachine.Initialize();
            _gearBoxAdapterStartConfigurationControllerStateMachine?.Initialize();

            // Initialized last among the parts, after its constructor ran above.
            _filterViewModel.Initialize();

            // Re-enables the select button that OnSelectMotorCommandExecute disables.
            SelectMotorButtonIsEnabled = true; // Reset
        }

        /// <summary>
        /// Deinitialize this instance.
        /// </summary>
        public override void Deinitialize()
        {
            // Each state machine is null-checked before it is stopped, and they are stopped before
            // the controller events are detached.
            if (FindSuitableMotorsControllerStateMachine != null)
            {
                FindSuitableMotorsControllerStateMachine.Deinitialize();
            }
            if (StartConfigurationControllerStateMachine != null)
            {
                StartConfigurationControllerStateMachine.Deinitialize();
            }
            if (_gearBoxAdapterStartConfigurationControllerStateMachine != null)
            {
                _gearBoxAdapterStartConfigurationControllerStateMachine.Deinitialize();
            }

            // Mirrors the subscriptions in Initialize. Controller is not null-checked here, so
            // this needs Initialize to have run.
            Controller.NavigationInformationChanged -= this.OnNavigationInformationChanged;
            Controller.StartConfigurationStateChanged -= this.OnStartConfigurationStateChanged;
            Controller.FindSuitableMotorsResultChanged -= this.OnBaseTypesChanged;
            Controller.FindSuitableMotorsInputChanged -= this.OnInputChanged;
            Controller.ActiveFilterCount -= this.OnActiveFilterCountChanged;
            Controller.ProgressChanged -= this.OnProgressChanged;
            Controller.FindSuitableMotorsServiceStateChanged -= this.OnStateChanged;

            // The controller is deinitialized only after this view model has stopped listening to
            // its events.
            Controller.Deinitialize();

            // The filter view model is null-checked, but the error view model below is not.
            _filterViewModel?.Deinitialize();
            BaseTypeListErrorViewModel.Deinitialize();
        }
        #endregion
    }
}
