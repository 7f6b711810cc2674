/*
 * Acts as the view model for a selected geared-motor base type, built on the shared
 * selected-base-type view model. The constructor only stores the geared-motor services and hands
 * everything else to the base class. Initialize does all the wiring. It builds the controller
 * strategy and subscribes to its events, then wraps it and the motor-details service in a state
 * machine. Next it creates the gearbox-optimization and motor-factor child view models, and
 * finally starts the state machine and creates the migration command. Deinitialize undoes this and
 * depends on Initialize having run first.
 */
using Microsoft.Practices.Prism.Commands;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// Closes the generic base over the geared-motor details service, so the base state machine
    /// works with GetGearedMotorDetailsInput and GetGearedMotorDetailsResult.
    /// </summary>
    public class SelectedBaseTypeViewModel : AbstractSelectedBaseTypeViewModel<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>, GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>
    {
        /// <summary>
        /// Backing fields stay null until Initialize assigns them through the public properties.
        /// </summary>
        private GearBoxOptimizationViewModel _gearBoxOptimizationViewModel;
        private SelectedMotorFactorsViewModel _selectedMotorFactorsViewModel;

        /// <summary>
        /// Stays null until Initialize runs; the private auto-setter raises no change notification
        /// when it is assigned.
        /// </summary>
        public DelegateCommand MigrateProductDialogCommand { get; private set; }

        /// <summary>
        /// Handed to the controller state machine as the service it drives; this class does not
        /// call it directly.
        /// </summary>
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getMotorDetails;
        /// <summary>
        /// This service and the next two are only forwarded to the child view models created in
        /// Initialize.
        /// </summary>
        private readonly IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> _getAvailableGearedMotor;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> _getTorqueFactorService;
        private readonly Desktop.Common.UI.Backend.Controller.MigrateProducts.IProductMigrator _productMigrator;
        /// <summary>
        /// Does no wiring, so strategy, state machine, commands and child view models all wait for
        /// Initialize.
        /// </summary>
        public SelectedBaseTypeViewModel(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getMotorDetails,
            IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> getAvailableGearedMotor,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> getTorqueFactorService,
            IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization, ISizerPluginPopUpService popupService,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
             ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
             IConfigurationResultsProviderFactory configResultsProviderFactory,
             IProductMigrator productMigrator, IFeatureToggleState featureToggleState,
            IConfigInputBuilderFactory configInputBuilderFactory, ISizerLogger logger, IStatisticService statisticService, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)

            : base(startConfiguration, axis, changeObserver, globalization, popupService, getUpdatedSelectedMotorBaseType,
            loadDataProviderFactory, configResultsProviderFactory, configInputBuilderFactory, featureToggleState, logger, statisticService,auxiliaryInterfacesFactory)
        {
            _getMotorDetails = getMotorDetails;
            _getAvailableGearedMotor = getAvailableGearedMotor;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getTorqueFactorService = getTorqueFactorService;
            _productMigrator = productMigrator;
        }

        public GearBoxOptimizationViewModel GearBoxOptimizationViewModel
        {
            get { return _gearBoxOptimizationViewModel; }
            // The property name is passed as a literal, so it must be updated if the property is
            // renamed.
            set { this.SetProperty(ref _gearBoxOptimizationViewModel, value, "GearBoxOptimizationViewModel"); }
        }

        public SelectedMotorFactorsViewModel SelectedMotorFactorsViewModel
        {
            get { return _selectedMotorFactorsViewModel; }
            set { this.SetProperty(ref _selectedMotorFactorsViewModel, value, "SelectedMotorFactorsViewModel"); }
        }

        public override void Initialize()
        {
            // A new strategy is built on every Initialize call from the factories the base class
            // exposes.
            SelectedBaseTypeControllerStrategy = new SelectedBaseTypeControllerStrategy(Axis, ChangeObserver,
                LoadDataProviderFactory, ConfigResultsProviderFactory, AuxiliaryInterfacesFactory);

            // Handlers are attached before the state machine is created and initialized, so events
            // raised during its start-up reach this view model.
            SelectedBaseTypeControllerStrategy.ResultChanged += OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged += OnStateChanged;
            // The state machine pairs the details service with the strategy and shares the logger.
            ControllerStateMachine = new ControllerStateMachine<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>
                , GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>(_getMotorDetails,
                SelectedBaseTypeControllerStrategy, Logger);

            // Clears pending and error flags so a re-initialized view model starts from a neutral
            // state.
            IsPending = false;
            ErrorOccurred = false;

            RemoveSelectedBaseTypeCommand = new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);

            // The sub-view models are assigned through the properties once initialized, so a view
            // that is already bound is notified of the new, ready instances.
            var gearBoxOptimizationViewModel = new GearBoxOptimizationViewModel(Globalization, Axis, ChangeObserver, _getAvailableGearedMotor,
                StartConfiguration, _getDefaultFactorsForSimpleSelection, PopupService, AuxiliaryInterfacesFactory, ConfigInputBuilderFactory, Logger);

            var selectedMotorFactorsViewModel = new SelectedMotorFactorsViewModel(Axis, ChangeObserver, _getTorqueFactorService, AuxiliaryInterfacesFactory);

            // Each child is initialized before assignment, as the existing note requires.
            gearBoxOptimizationViewModel.Initialize();
            selectedMotorFactorsViewModel.Initialize();
            GearBoxOptimizationViewModel = gearBoxOptimizationViewModel;
            SelectedMotorFactorsViewModel = selectedMotorFactorsViewModel;
            
            // Starts the controller only after its handlers are attached and the child view models
            // are in place.
            ControllerStateMachine.Initialize();
            MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
        }

        public override void Deinitialize()
        {
            // Detaches exactly the two handlers attached in Initialize, so a later Initialize with
            // a new strategy does not leave stale subscriptions.
            SelectedBaseTypeControllerStrategy.ResultChanged -= OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged -= OnStateChanged;

            ControllerStateMachine.Deinitialize();

            // Uses the backing fields directly, so Initialize must have run; the children are
            // released after the state machine is stopped.
            _selectedMotorFactorsViewModel.Deinitialize();
            _gearBoxOptimizationViewModel.Deinitialize();
        }

        public void OnMigrateProductDialog()
        {
            // Opens the migration popup modally with the injected migrator and the shared
            // globalization and popup services; the second argument is passed as null.
            MigrateProductsPopUpViewModel.ShowModal(_productMigrator, null,
                Globalization, PopupService);
        }
        public bool OnMigrateProductDialogCanExecute()
        {
            // Always returns true, so the migration command never needs a CanExecute refresh.
            return true;
        }
    }
}
