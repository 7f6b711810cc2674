/*
 * Shows the motors found for an axis as a list the user can sort, filter and pick from. Initialize
 * builds the controller strategies and a MotorBaseTypeListController, subscribes to its events,
 * and then starts it. When search results arrive, OnBaseTypesChanged rebuilds MotorBaseTypes as
 * one item view model per motor. OnSelectMotorCommandExecute hands the chosen motor's data back to
 * the controller. Deinitialize undoes Initialize: it stops both state machines, detaches every
 * handler that Initialize attached, and tears down the controller and the child view models.
 * Initialize must run before any handler, command or Deinitialize, because they all use the
 * controller that it creates.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Backend;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models.Factory;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// Specialized ViewModel for motors
    /// </summary>
    public class MotorListViewModel
        : AbstractBaseTypeListViewModel<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput, FindSuitableMotorsResult, MotorBaseTypeData>
    {
        /// <summary>
        /// Created in Initialize and exposed through FilterViewModel. It is null until then, which
        /// is why Deinitialize uses a null-conditional call on it.
        /// </summary>
        private ProductFilterViewModel _filterViewModel;
        /// <summary>
        /// Kept only to be passed to MotorBaseTypeListController in Initialize. The base class does
        /// not receive it.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public MotorListViewModel(
            IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult> findSuitableMotors,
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
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(getMotorSeriesFilterService, getGearboxSeriesFilterService, startConfiguration, axis,
                changeObserver, globalization, statisticService, pluginPopupService,
                navigationService, moduleNameResolver, findSuitableMotors, logger)
        {
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _loadDataProviderFactory = loadDataProviderFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Always false, because this list shows motors without a gearbox.
        /// </summary>
        public override bool HasGear
        {
            get { return false; }
        }

        /// <summary>
        /// The cast succeeds because Initialize always assigns a MotorBaseTypeListController to
        /// _baseTypeListController. Before Initialize the value is null.
        /// </summary>
        protected MotorBaseTypeListController Controller
        {
            get { return (MotorBaseTypeListController)_baseTypeListController; }
        }

        public ProductFilterViewModel FilterViewModel
        {
            get { return _filterViewModel; }
            set { SetProperty(ref _filterViewModel, value, nameof(FilterViewModel)); }
        }

        /// <summary>
        /// Returns without doing anything when no item with a motor is selected or the search has
        /// produced no data.
        /// </summary>
        protected override void OnSelectMotorCommandExecute()
        {
            if (SelectedMotorBaseType == null || SelectedMotorBaseType.MotorBaseType == null)
            {
                return;
            }

            if (!IsDataAvailable)
            {
                return;
            }

            // Disables the button before the hand-over, so a second click cannot select again
            // while the controller works.
            SelectMotorButtonIsEnabled = false;
            
            // Finds the controller's own data object whose DataId matches the selected item's. It
            // works on that object rather than the view model item. If nothing matches, nothing is
            // set and the button stays disabled.
            var baseType = _baseTypeListController.SuitableMotorData.OfType<MotorBaseTypeData>().FirstOrDefault(x =>
                x.DataId.Equals(SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId));
            
            if (baseType != null)
            {
                Controller.SetBaseTypeSolution(baseType);
            }    
        }

        /// <summary>
        /// A search can succeed and still return nothing. In that case the user gets a message
        /// built from the result's context flags instead of an empty list.
        /// </summary>
        protected override void OnStateChanged_ServiceSucceeded()
        {
            if (!IsDataAvailable)
            {
                ShowMsgNoMotorProductsAvailable(Controller.FindSuitableMotorsResult.ContextFlags);
            }
        }

        /// <summary>
        /// Builds a new list and assigns it as a whole, so bindings see one property change. When
        /// IsDataAvailable is false, MotorBaseTypes becomes an empty list rather than null.
        /// </summary>
        protected override void OnBaseTypesChanged(object sender, EventArgs e)
        {
            var basetypes = new List<BaseTypeListItemViewModel>();

            // The flags and the converter data provider are fetched once per rebuild and shared by
            // every item.
            var flags = AbstractBaseTypeListController<FindSuitableMotorsInput, FindSuitableMotorsResult, MotorBaseTypeData>.GetRelevantFlags(Axis);
            var converterDataProvider = _auxiliaryInterfacesFactory.ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id);

            if (IsDataAvailable)
            {
                foreach (var motor in _baseTypeListController.SuitableMotorData)
                {
                    // Each item wraps a UI model built from the motor data. Items start unselected
                    // and must be initialized before they go into the list.
                    var basetype = new BaseTypeListItemViewModel(UIModelFactory.CreateModelWith(motor, converterDataProvider, flags, Globalization,
                        null, GetDimSpecEfficiencyClass()), flags, StartConfiguration, null,
                        _configInputBuilderFactory, Logger, StatisticService) {
                        IsMotorSelected = false
                    };
                    basetype.Initialize();
                    basetypes.Add(basetype);
                }
            }
            
            // One extra item, built with the value true, is appended only when exactly 50 motors
            // were converted. With 49 or 51 nothing is added.
            if(basetypes.Count == 50)
                basetypes.Add(new BaseTypeListItemViewModel(true));
            
            MotorBaseTypes = basetypes;
        }

        /// <summary>
        /// The order matters. The strategies exist before the controller that takes them, and the
        /// handlers are attached before controller.Initialize, so any event raised while it starts
        /// is already handled.
        /// </summary>
        public override void Initialize()
        {
            BaseTypeListErrorViewModel = new BaseTypeListErrorViewModel(NavigationService, ModuleNameResolver);
            BaseTypeListErrorViewModel.Initialize();

            StartConfigurationControllerStrategy =
                new StartConfigurationMotorSelectorControllerStrategy(
                    Axis,
                    Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.
                        DetailedConfigurationProductType.NonGearedMotor, CultureInfo, _configInputBuilderFactory);

            SuitableMotorsControllerStrategy = new SuitableMotorsControllerStrategy(Axis, ChangeObserver, _loadDataProviderFactory, _auxiliaryInterfacesFactory);

            _baseTypeListController = new MotorBaseTypeListController(
                Axis,
                StartConfigurationControllerStrategy,
                SuitableMotorsControllerStrategy,
                ChangeObserver,
                _getDefaultFactorsForSimpleSelection,
                _auxiliaryInterfacesFactory);

            _baseTypeListController.NavigationInformationChanged += OnNavigationInformationChanged;
            _baseTypeListController.StartConfigurationStateChanged += OnStartConfigurationStateChanged;
            _baseTypeListController.FindSuitableMotorsResultChanged += OnBaseTypesChanged;
            _baseTypeListController.FindSuitableMotorsInputChanged += OnInputChanged;
            _baseTypeListController.ActiveFilterCount += OnActiveFilterCountChanged;
            _baseTypeListController.ProgressChanged += OnProgressChanged;
            _baseTypeListController.FindSuitableMotorsServiceStateChanged += OnStateChanged;
            _baseTypeListController.Initialize();
        
            StartConfigurationControllerStateMachine =
                new Desktop.Common.UI.Backend.Controller.ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                    StartConfigurationInput, StartConfigurationResult>(StartConfiguration, StartConfigurationControllerStrategy, Logger);

            FindSuitableMotorsControllerStateMachine =
                new Desktop.Common.UI.Backend.Controller.ControllerStateMachine<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>,
                    FindSuitableMotorsInput, FindSuitableMotorsResult>(FindSuitableMotors,
                    SuitableMotorsControllerStrategy, Logger);

            // The available sorting criteria depend on the controller's MotorSolution, so this
            // call must come after the controller is built.
            SortingCriteriaList = SortingCriteriaProvider.GetSortingCriteria4NonGearedMotor(_baseTypeListController.MotorSolution);

            // Show sorting only if it's servo or if it's dim spec solution
            SortingVisible = _baseTypeListController.MotorSolution.IsTreatedAsServo() ||
                             _baseTypeListController.MotorSolution == MotorSolution.ConverterDutyMotor;

            FilterViewModel = new ProductFilterViewModel(Axis, ChangeObserver, GetProductSeriesFilter);

            FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
            DeleteAllFilterCommand = new DelegateCommand(OnDeleteAllFilterCommandExecute, OnDeleteAllFilterCommandCanExecute);
            SelectMotorCommand = new DelegateCommand(OnSelectMotorCommandExecute, OnSelectMotorCommandCanExecute);

            // Selects the entry whose Key equals the controller's current criterion. If several
            // match, the last one wins. If none matches, SortingCriteriaSelectedIndex is left
            // unchanged.
            var sortingCriteria = _baseTypeListController.GetBaseTypeListSortingCriteria();
            for (int i = 0; i < SortingCriteriaList.Count; i++)
            {
                if (sortingCriteria == SortingCriteriaList[i].Key)
                {
                    SortingCriteriaSelectedIndex = i;
                }
            }

            if (FindSuitableMotorsControllerStateMachine != null)
            {
                FindSuitableMotorsControllerStateMachine.Initialize();
            }

            // The state machines and the filter view model start only after the commands and
            // sorting exist. The select button is enabled last.
            StartConfigurationControllerStateMachine.Initialize();
            _filterViewModel.Initialize();
            SelectMotorButtonIsEnabled = true;
        }

        /// <summary>
        /// The base reset runs first. The product filters held by FilterViewModel are then cleared
        /// separately.
        /// </summary>
        protected override void OnDeleteAllFilterCommandExecute()
        {
            base.OnDeleteAllFilterCommandExecute();
            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }

        /// <summary>
        /// Both state machines are null-checked before they are stopped. The seven handlers are
        /// removed one for one against Initialize so the controller no longer refers to this view
        /// model.
        /// </summary>
        public override void Deinitialize()
        {
            if (FindSuitableMotorsControllerStateMachine != null)
            {
                FindSuitableMotorsControllerStateMachine.Deinitialize();
            }

            if (StartConfigurationControllerStateMachine != null)
            {
                StartConfigurationControllerStateMachine.Deinitialize();
            }

            _baseTypeListController.NavigationInformationChanged -= OnNavigationInformationChanged;
            _baseTypeListController.StartConfigurationStateChanged -= OnStartConfigurationStateChanged;
            _baseTypeListController.FindSuitableMotorsResultChanged -= OnBaseTypesChanged;
            _baseTypeListController.FindSuitableMotorsInputChanged -= OnInputChanged;
            _baseTypeListController.ActiveFilterCount -= OnActiveFilterCountChanged;
            _baseTypeListController.ProgressChanged -= OnProgressChanged;
            _baseTypeListController.FindSuitableMotorsServiceStateChanged -= OnStateChanged;
            _baseTypeListController.Deinitialize();

            _filterViewModel?.Deinitialize();
            BaseTypeListErrorViewModel.Deinitialize();
        }
    }
}
