/*
 * Presents the drive systems (geared motor combinations) found for an axis as a selectable list.
 * Initialize builds three controller state machines: motor start-configuration, converter
 * start-configuration and find-suitable-drive-systems. It also builds a
 * DriveSystemBaseTypeListController, which takes the same strategy objects, and then subscribes to
 * that controller's events. When results arrive, OnBaseTypesChanged wraps each suitable data item
 * in a BaseTypeListItemViewModel. Selecting an item finds its raw data again by product id and
 * passes its order numbers to the controller. The optimal-ratio flag is synced both ways with the
 * controller, so Initialize must run before anything that reaches Controller, and Deinitialize
 * removes the subscriptions again.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.DriveSystem;
using Desktop.Motor.UI.Backend.DriveSystem.MotorChangeConfigurationController;
using Desktop.Motor.UI.Frontend.Common.Models.Factory;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Motor.UI.Printing;
using Cyravex.Plugin;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;
#endregion

namespace Desktop.Motor.UI.Frontend.DriveSystemViewModels
{
    /// <summary>
    /// List view model built on the generic base-type list, fixed to the
    /// find-suitable-drive-systems service types with MotorBaseTypeData as item data.
    /// </summary>
    public class DriveSystemListViewModel : AbstractBaseTypeListViewModel<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>,
                                                                          FindSuitableDriveSystemsInput,
                                                                          FindSuitableDriveSystemsResult,
                                                                          Shared.Motor.DomainModel.MotorBaseTypeData>

    {
        /// <summary>
        /// State machine for converter start configuration. It sits beside the motor one from the
        /// base class, uses the same StartConfiguration service with a different strategy, and is
        /// only created in Initialize.
        /// </summary>
        protected ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> ConverterStartConfigurationControllerStateMachine;
        protected DriveSystemConverterStartConfigurationControllerStrategy                                                                                ConverterStartConfigurationControllerStrategy;
        private   ProductFilterViewModel                                                                                                                  _filterViewModel;
        /// <summary>
        /// Only handed on to the DriveSystemBaseTypeListController in Initialize; this class never
        /// calls it.
        /// </summary>
        private   readonly IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> _getDefaultFactorsForSimpleSelection;
        /// <summary>
        /// Backing field for ShowOptimalRatioOnly; Initialize and OnInputChanged overwrite it with
        /// the controller's stored flag.
        /// </summary>
        private   bool                                                                                                                                    _showOptimalRatioOnly;
        private readonly ILoadDataProviderForRotaryMotorsFactory      _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory                  _auxiliaryInterfacesFactory;
        private readonly IConfigInputBuilderFactory                   _configInputBuilderFactory;

        #region Properties

        /// <summary>
        /// Always true, because every entry in this list is a motor combined with a gearbox.
        /// </summary>
        public override bool HasGear
        {
            get
            {
                return true;
            }
        }

        public bool ShowOptimalRatioOnly
        {
            get
            {
                return _showOptimalRatioOnly;
            }
            set
            {
                // SetProperty returns true only when the value actually changes, so the controller
                // is told only about real changes. Because this goes through Controller, the
                // setter needs Initialize to have run first.
                if (SetProperty(ref _showOptimalRatioOnly, value, nameof(ShowOptimalRatioOnly)))
                {
                    Controller.SetOptimalRatioFlag(_showOptimalRatioOnly);
                }
            }
        }

        public ProductFilterViewModel FilterViewModel
        {
            get
            {
                return _filterViewModel;
            }
            set
            {
                SetProperty(ref _filterViewModel, value, nameof(FilterViewModel));
            }
        }

        #endregion

        #region ConstructorsDestructors

        /// <summary>
        /// Most services are passed to the base class, with findSuitableDriveSystems placed near
        /// the end of the base argument list. The three factories and the default-factors service
        /// are only stored here; nothing is built until Initialize.
        /// </summary>
        public DriveSystemListViewModel(
            IServiceBase<FindSuitableDriveSystemsInput,                FindSuitableDriveSystemsResult>                  findSuitableDriveSystems,
            IServiceBase<GetProductSeriesFilterInput,                  GetProductSeriesFilterResult>                    getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput,                  GetGearboxSeriesFilterResult>                    getGearboxSeriesFilterService,
            IServiceBase<StartConfigurationInput,                      StartConfigurationResult>                        startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection,
            IAxis                                                      axis,
            IChangeObserver                                            changeObserver,
            ISizerGlobalization                                        globalization,
            IStatisticService                                          statisticService,
            ISizerPluginPopUpService                                   pluginPopupService,
            ISizerNavigationService                                    navigationService,
            ISizerModuleNameResolver                                   moduleNameResolver,
            ILoadDataProviderForRotaryMotorsFactory                    loadDataProviderFactory,
            IAuxiliaryInterfacesFactory                                auxiliaryInterfacesFactory,
            IConfigInputBuilderFactory                                                configInputBuilderFactory,
            ISizerLogger                                               logger) :
            base(getMotorSeriesFilterService,
                 getGearboxSeriesFilterService,
                 startConfiguration,
                 axis,
                 changeObserver,
                 globalization,
                 statisticService,
                 pluginPopupService,
                 navigationService,
                 moduleNameResolver,
                 findSuitableDriveSystems,
                 logger
            )
        {
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            // Starting value only; Initialize replaces it with Controller.GetOptimalRatioFlag()
            // before the view uses it.
            _showOptimalRatioOnly = true;
            _configInputBuilderFactory = configInputBuilderFactory;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Typed view of the base controller field, which Initialize sets to a
        /// DriveSystemBaseTypeListController; before that it returns null.
        /// </summary>
        protected DriveSystemBaseTypeListController Controller
        {
            get
            {
                return (DriveSystemBaseTypeListController) _baseTypeListController;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the select command by finding the raw drive-system data behind the selected list
        /// item and handing its identifying data to the controller.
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

            // The button is disabled before the lookup starts.
            SelectMotorButtonIsEnabled = false;

            // OfType skips result items that are not GearedMotorOrDriveSystemData. For each
            // remaining item, an id is built from its motor data id, connection, gearbox full
            // order number and an empty fourth part. That id is compared with the selected item's
            // id, and FirstOrDefault yields null when no item matches.
            var motorSelectonByUser = _baseTypeListController.SuitableMotorData.OfType<Shared.Motor.DomainModel.GearedMotor.GearedMotorOrDriveSystemData>().FirstOrDefault(x => SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId.Equals(new Shared.Motor.DomainModel.ProductData.MotorProductDataId(x.MotorDataId,
                                                                                                                                                                                x.MotorCompleteDimensioningData.ProductData.OperationalData.Connection,
                                                                                                                                                                                x.GearBoxFullOrderNumber,
                                                                                                                                                                                "")));

            // If no result item matches the selected id, nothing is sent to the controller.
            if (motorSelectonByUser != null)
            {
                // Passes, in this order: full order number with short options, motor order number,
                // gearbox order number, series name, the selected id, connection, inverter
                // mounting and manufacturer info.
                Controller.SetBaseTypeSolution(
                    motorSelectonByUser.OrdernumberInclShortOptions,
                    motorSelectonByUser.MotorCompleteDimensioningData.ProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                    motorSelectonByUser.GearBoxData.GearboxOrderNumber,
                    motorSelectonByUser.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName,
                    SelectedMotorBaseType.MotorBaseType.UiMotorProductId.DataId,
                    motorSelectonByUser.MotorCompleteDimensioningData.ProductData.OperationalData.Connection,
                    motorSelectonByUser.MotorCompleteDimensioningData.ProductData.OperationalData.InverterMounting,
                    motorSelectonByUser.ManufacturerInfo
                    );
            }
        }

        /// <summary>
        /// Runs after the find service succeeds; a message is shown only when the success produced
        /// no data.
        /// </summary>
        protected override void OnStateChanged_ServiceSucceeded()
        {
            if (IsDataAvailable)
            {
                return;
            }

            // The result's context flags go to the message so it can reflect the search context.
            ShowMsgNoMotorProductsAvailable(_baseTypeListController.FindSuitableMotorsResult.ContextFlags);
        }


        /// <summary>
        /// Rebuilds the whole list from the controller's current SuitableMotorData each time the
        /// find result changes.
        /// </summary>
        protected override void OnBaseTypesChanged(object sender,
                                                   EventArgs e)
        {
            var motorBaseTypes       = new List<BaseTypeListItemViewModel>();
            // Flags are read from the axis once per rebuild through the static GetRelevantFlags
            // and shared by every item.
            var motorListModelAccess = AbstractBaseTypeListController<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult, Shared.Motor.DomainModel.MotorBaseTypeData>.GetRelevantFlags(Axis);

            // One converter data provider is created for this axis id and reused for every item in
            // the rebuild.
            var converterDataProvider = _auxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory
                                                                   .CreateConverterDataProvider(Axis.Id);

            // Without data the loop is skipped and an empty list is still assigned below, which
            // clears the previous entries.
            if (IsDataAvailable)
            {
                foreach (var suitableMotor in _baseTypeListController.SuitableMotorData)
                {
                    // Each item's UI model combines the raw result, converter provider, flags,
                    // globalization and the efficiency class from GetDimSpecEfficiencyClass(); the
                    // fifth argument is null here.
                    var uiModel = UIModelFactory.CreateModelWith(suitableMotor,
                                                                 converterDataProvider,
                                                                 motorListModelAccess,
                                                                 Globalization,
                                                                 null,
                                                                 GetDimSpecEfficiencyClass());

                    // Each item gets the shared StartConfiguration service and config input
                    // builder factory, so it can start its own configuration; no item starts as
                    // selected.
                    var baseTypeViewModel = new BaseTypeListItemViewModel(uiModel,
                                                                          motorListModelAccess,
                                                                          StartConfiguration,
                                                                          null,
                                                                          _configInputBuilderFactory,
                                                                          Logger,
                                                                          StatisticService)

                                                {
                                                    IsMotorSelected = false
                                                };

                    // Each item is initialized before it is added, so the list never holds an
                    // uninitialized entry.
                    baseTypeViewModel.Initialize();

                    motorBaseTypes.Add(baseTypeViewModel);
                }
            }

            // Only an exact count of 50 adds one extra item made with the bool constructor. For
            // example, 50 results give 51 entries, while 49 or 51 results get no extra item.
            if (motorBaseTypes.Count == 50)
            {
                motorBaseTypes.Add(new BaseTypeListItemViewModel(true));
            }

            // The list is replaced as a whole rather than changed in place.
            MotorBaseTypes = motorBaseTypes;
        }

        /// <summary>
        /// Runs when the find input changes; the base handling comes first, then the optimal-ratio
        /// flag is read back from the controller.
        /// </summary>
        protected override void OnInputChanged(object sender,
                                               EventArgs e)
        {
            base.OnInputChanged(sender, e);

            // Returns when no controller exists yet, so the call below cannot reach a null
            // Controller.
            if (_baseTypeListController == null)
            {
                return;
            }

            // Goes through the property, so the controller is called back only if its flag differs
            // from the local one. If they are equal, SetProperty returns false and nothing is
            // sent.
            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();
        }

        /// <summary>
        /// The order matters: strategies and state machines first, then the controller, which takes
        /// those strategies, then the event subscriptions, then Controller.Initialize. The
        /// remaining state machines and the filter view model are initialized last.
        /// </summary>
        public override void Initialize()
        {
            BaseTypeListErrorViewModel = new BaseTypeListErrorViewModel(NavigationService, ModuleNameResolver);
            BaseTypeListErrorViewModel.Initialize();
            // Motor start-configuration strategy and its state machine; the state machine is
            // initialized only at the end of this method.
            StartConfigurationControllerStrategy = new DriveSystemMotorStartConfigurationControllerStrategy(Axis, _configInputBuilderFactory, CultureInfo);
            StartConfigurationControllerStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(StartConfiguration, StartConfigurationControllerStrategy, Logger);


            // The converter strategy and state machine are created and initialized at once, unlike
            // the other two state machines.
            ConverterStartConfigurationControllerStrategy = new DriveSystemConverterStartConfigurationControllerStrategy(Axis, _configInputBuilderFactory, CultureInfo);
            ConverterStartConfigurationControllerStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(StartConfiguration, ConverterStartConfigurationControllerStrategy, Logger);
            ConverterStartConfigurationControllerStateMachine.Initialize();

            // This strategy object is shared by the find state machine below and the controller,
            // which links the service state to the list controller.
            SuitableMotorsControllerStrategy = new SuitableDriveSystemsControllerStrategy(_auxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory,
                                                                                          _loadDataProviderFactory,
                                                                                          _auxiliaryInterfacesFactory.AxisDataForMotorFactory,
                                                                                          Axis,
                                                                                          ChangeObserver);

            FindSuitableMotorsControllerStateMachine =
                new ControllerStateMachine<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>(FindSuitableMotors,
                                                                                                                                                                                SuitableMotorsControllerStrategy,
                                                                                                                                                                                Logger);


            // The controller gets the same strategy instances the state machines use, so the state
            // machines and the controller work through shared objects.
            _baseTypeListController =
                new DriveSystemBaseTypeListController(Axis,
                                                      StartConfigurationControllerStrategy,
                                                      ConverterStartConfigurationControllerStrategy,
                                                      SuitableMotorsControllerStrategy,
                                                      ChangeObserver,
                                                      _getDefaultFactorsForSimpleSelection,
                                                      _auxiliaryInterfacesFactory.AxisDataForMotorFactory);

            #region Events

                
            // Subscribing before Controller.Initialize means events raised while the controller
            // initializes already reach these handlers. Deinitialize removes exactly these seven
            // handlers.
            Controller.NavigationInformationChanged += OnNavigationInformationChanged;
            Controller.StartConfigurationStateChanged += OnStartConfigurationStateChanged;
            Controller.FindSuitableMotorsResultChanged += OnBaseTypesChanged;
            Controller.FindSuitableMotorsInputChanged += OnInputChanged;
            Controller.ActiveFilterCount += OnActiveFilterCountChanged;
            Controller.ProgressChanged += OnProgressChanged;
            Controller.FindSuitableMotorsServiceStateChanged += OnStateChanged;

            #endregion Events

            Controller.Initialize();

            // The sorting options must exist before the selected index is worked out below.
            SortingCriteriaList = SortingCriteriaProvider.GetSortingCriteria4DriveSystem();

            // The filter view model uses the series and gearbox filter services from the base
            // class; it is initialized near the end of this method.
            FilterViewModel = new ProductFilterViewModel(Axis,
                                                         ChangeObserver,
                                                         GetProductSeriesFilter,
                                                         GetGearboxSeriesFilter);


            // Commands are created after the controller exists, because their handlers work
            // through it.
            FilterCommand = new DelegateCommand(OnFilterCommandExecute, OnFilterCommandCanExecute);
            DeleteAllFilterCommand = new DelegateCommand(OnDeleteAllFilterCommandExecute, OnDeleteAllFilterCommandCanExecute);
            SelectMotorCommand = new DelegateCommand(OnSelectMotorCommandExecute, OnSelectMotorCommandCanExecute);

            // Finds the stored criterion's position in the list. If no key matches,
            // SortingCriteriaSelectedIndex is left unchanged, and if several keys match, the last
            // match wins.
            SortingCriteria selectedSortingCriteria = _baseTypeListController.GetBaseTypeListSortingCriteria();
            for (int sortIndex = 0; sortIndex < SortingCriteriaList.Count; sortIndex++)
            {
                if (selectedSortingCriteria == SortingCriteriaList[sortIndex].Key)
                {
                    SortingCriteriaSelectedIndex = sortIndex;
                }
            }

            // Loads the controller's stored flag into the view; the controller exists now, so the
            // setter can call back safely.
            ShowOptimalRatioOnly = Controller.GetOptimalRatioFlag();

            // The find and motor start-configuration state machines start only after the
            // controller and all handlers are in place.
            FindSuitableMotorsControllerStateMachine.Initialize();
            StartConfigurationControllerStateMachine.Initialize();
            _filterViewModel.Initialize();

            // Leaves the select button enabled once the list is ready; OnSelectMotorCommandExecute
            // disables it on each selection.
            SelectMotorButtonIsEnabled = true;

        }

        /// <summary>
        /// Clears the filters held by the base class, then clears the product filters in the filter
        /// view model and sets the cleared state to the adapter.
        /// </summary>
        protected override void OnDeleteAllFilterCommandExecute()
        {
            base.OnDeleteAllFilterCommandExecute();            
            _filterViewModel.DeleteAllProductFiltersAndSetToAdapter();
        }

        /// <summary>
        /// The null-conditional calls let this run even when Initialize never created the state
        /// machines or the filter view model.
        /// </summary>
        public override void Deinitialize()
        {
            FindSuitableMotorsControllerStateMachine?.Deinitialize();
            StartConfigurationControllerStateMachine?.Deinitialize();
            ConverterStartConfigurationControllerStateMachine?.Deinitialize();
            // Controller is null when Initialize has not assigned the list controller, and then
            // there are no subscriptions to remove.
            if (Controller != null)

            {
                Controller.NavigationInformationChanged -= OnNavigationInformationChanged;
                Controller.StartConfigurationStateChanged -= OnStartConfigurationStateChanged;
                Controller.FindSuitableMotorsResultChanged -= OnBaseTypesChanged;
                Controller.FindSuitableMotorsInputChanged -= OnInputChanged;
                Controller.ActiveFilterCount -= OnActiveFilterCountChanged;
                Controller.ProgressChanged -= OnProgressChanged;
                Controller.FindSuitableMotorsServiceStateChanged -= OnStateChanged;
                // Handlers are removed before the controller is deinitialized, so events raised
                // during its shutdown no longer reach this view model.
                Controller.Deinitialize();
            }

            // The filter view model is released after the controller, in reverse order to how
            // Initialize set them up.
            _filterViewModel?.Deinitialize();
            BaseTypeListErrorViewModel.Deinitialize();
        }

        #endregion
    }
}
