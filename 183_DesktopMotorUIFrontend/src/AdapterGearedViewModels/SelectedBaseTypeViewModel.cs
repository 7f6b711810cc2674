/*
 * Drives the view model for the selected base type of an adapter-geared motor. The constructor
 * only stores services; Initialize builds a controller strategy, subscribes to its ResultChanged
 * and StateChanged events, and wraps it with the motor-details service in a controller state
 * machine. It then creates two child view models that share the inherited axis and change
 * observer, and initializes the state machine last. Deinitialize undoes the subscriptions and
 * tears down the state machine and both children, so it must follow a call to Initialize. A
 * separate command opens the product migration dialog.
 */
using System;

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Frontend.ViewModels;

using Desktop.Load.Infrastructure.Factories.Interfaces;

using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.Interfaces;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.ViewModels;
using Desktop.Motor.UI.Printing;

using Microsoft.Practices.Prism.Commands;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
    /// <summary>
    /// Closes the generic base over the adapter-geared motor-details service and its input and
    /// result types, so the state machine built in Initialize has matching type arguments.
    /// </summary>
    public class SelectedBaseTypeViewModel : AbstractSelectedBaseTypeViewModel<
                                             IServiceBase<GetAdapterGearedMotorDetailsInput,
                                                          GetAdapterGearedMotorDetailsResult>,
                                             GetAdapterGearedMotorDetailsInput,
                                             GetAdapterGearedMotorDetailsResult>
    {
        /// <summary>
        /// Written only through GearBoxOptimizationViewModel, but Deinitialize reads this field
        /// directly, so it is null until Initialize has run.
        /// </summary>
        private AdapterGearBoxOptimizationViewModel _gearBoxOptimizationViewModel;

        private SelectedMotorFactorsViewModel _selectedMotorFactorsViewModel;

        /// <summary>
        /// Not called here; Initialize hands it to the controller state machine.
        /// </summary>
        private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>
            _getMotorDetails;

        /// <summary>
        /// Forwarded only to the gearbox optimization child view model.
        /// </summary>
        private readonly IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>
            _getAvailableAdapterGearedMotor;

        /// <summary>
        /// Forwarded only to the gearbox optimization child view model.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult
        > _getDefaultFactorsForSimpleSelection;

        /// <summary>
        /// Forwarded only to the selected motor factors child view model.
        /// </summary>
        private readonly IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult
        > _getTorqueFactorService;

        /// <summary>
        /// Used only when the migrate product dialog is opened.
        /// </summary>
        private readonly IProductMigrator _productMigrator;

        /// <summary>
        /// Assigned at the end of Initialize, so a view that binds before then sees a null command.
        /// </summary>
        public DelegateCommand MigrateProductDialogCommand { get; private set; }

        /// <summary>
        /// Keeps the five services this class uses itself and passes the rest to the base. It
        /// builds nothing and starts no work, which is why Initialize must be called before the
        /// view model is used.
        /// </summary>
        public SelectedBaseTypeViewModel(
            IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getMotorDetails,
            IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>
                getAvailableGearedMotor,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult
            > getDefaultFactorsForSimpleSelection,
            IServiceBase<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult
            > getTorqueFactorService,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerGlobalization globalization,
            ISizerPluginPopUpService popupService,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>
                getUpdatedSelectedMotorBaseType,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IProductMigrator productMigrator,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFeatureToggleState featureToggleState,
            ISizerLogger logger,
            IStatisticService statisticService)
            : base(startConfiguration,
                   axis,
                   changeObserver,
                   globalization,
                   popupService,
                   getUpdatedSelectedMotorBaseType,
                   loadDataProviderFactory,
                   configResultsProviderFactory,
                   configInputBuilderFactory,
                   featureToggleState,
                   logger,
                   statisticService,
                   auxiliaryInterfacesFactory)
        {
            _getMotorDetails = getMotorDetails;
            _getAvailableAdapterGearedMotor = getAvailableGearedMotor;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _getTorqueFactorService = getTorqueFactorService;
            _productMigrator = productMigrator;
        }

        public AdapterGearBoxOptimizationViewModel GearBoxOptimizationViewModel
        {
            get => _gearBoxOptimizationViewModel;
            // Going through SetProperty rather than assigning the field is what lets a bound view
            // pick up the replacement instance.
            set => SetProperty(ref _gearBoxOptimizationViewModel, value);
        }

        public SelectedMotorFactorsViewModel SelectedMotorFactorsViewModel
        {
            get => _selectedMotorFactorsViewModel;
            set => SetProperty(ref _selectedMotorFactorsViewModel, value);
        }

        /// <summary>
        /// The order is significant: the strategy must exist before its events are wired and the
        /// state machine is built, and the state machine is initialized only after both children
        /// are ready.
        /// </summary>
        public override void Initialize()
        {
            SelectedBaseTypeControllerStrategy = new Desktop.Motor.UI.Backend.AdapterGearedMotor.SelectedBaseTypeControllerStrategy(Axis,
                ChangeObserver,
                AuxiliaryInterfacesFactory
                    .ConverterDataProviderFactory,
                LoadDataProviderFactory,
                ConfigResultsProviderFactory,
                AuxiliaryInterfacesFactory.AxisDataForMotorFactory);

            // These handlers are attached before ControllerStateMachine.Initialize at the end of
            // this method. Any results or state changes the strategy raises from then on reach
            // this view model.
            SelectedBaseTypeControllerStrategy.ResultChanged += OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged += OnStateChanged;
            ControllerStateMachine =
                new ControllerStateMachine<IServiceBase<GetAdapterGearedMotorDetailsInput,
                                         GetAdapterGearedMotorDetailsResult>,
                                               GetAdapterGearedMotorDetailsInput,
                                               GetAdapterGearedMotorDetailsResult>(_getMotorDetails,
                                                SelectedBaseTypeControllerStrategy,
                                                Logger);

            // Clears the pending and error flags so each new initialization starts from a neutral
            // state.
            IsPending = false;
            ErrorOccurred = false;
            // The can-execute delegate lets the view enable or disable the remove action from the
            // base class's own check.
            RemoveSelectedBaseTypeCommand =
                new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);

            // The child view models are assigned through the properties once initialized, so a
            // view that is already bound is notified of the new, ready instances.
            var gearBoxOptimizationViewModel = new AdapterGearBoxOptimizationViewModel(Axis,
                ChangeObserver,
                _getAvailableAdapterGearedMotor,
                StartConfiguration,
                _getDefaultFactorsForSimpleSelection,
                PopupService,
                Globalization,
                AuxiliaryInterfacesFactory,
                ConfigInputBuilderFactory,
                Logger);

            // Receives the same axis, change observer and auxiliary factory as the gearbox child,
            // so both work on the same axis data.
            var selectedMotorFactorsViewModel = new SelectedMotorFactorsViewModel(Axis,
                ChangeObserver,
                _getTorqueFactorService,
                AuxiliaryInterfacesFactory);

            // Each child is fully initialized before it is published through its property.
            gearBoxOptimizationViewModel.Initialize();
            selectedMotorFactorsViewModel.Initialize();
            GearBoxOptimizationViewModel = gearBoxOptimizationViewModel;
            SelectedMotorFactorsViewModel = selectedMotorFactorsViewModel;
            // Runs after the children exist, so any work it starts finds both child view models in
            // place.
            ControllerStateMachine.Initialize();

            // Paired with a can-execute check that always returns true, so the command is never
            // disabled.
            MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
        }

        /// <summary>
        /// Needs a prior Initialize: the strategy, state machine and children it touches are all
        /// created there. The commands are left in place.
        /// </summary>
        public override void Deinitialize()
        {
            // Detaching the same handlers that Initialize attached stops the strategy from calling
            // back into this view model after teardown.
            SelectedBaseTypeControllerStrategy.ResultChanged -= OnResultChanged;
            SelectedBaseTypeControllerStrategy.StateChanged -= OnStateChanged;
            ControllerStateMachine.Deinitialize();
            // Uses the backing fields directly, so the child properties still hold the
            // deinitialized instances afterwards.
            _selectedMotorFactorsViewModel.Deinitialize();
            _gearBoxOptimizationViewModel.Deinitialize();
        }

        public void OnMigrateProductDialog()
        {
            // Opens the migration dialog modally, passing the stored migrator together with the
            // globalization and popup services. The second argument is passed as null.
            MigrateProductsPopUpViewModel.ShowModal(_productMigrator, null, Globalization, PopupService);
        }

        public Boolean OnMigrateProductDialogCanExecute()
        {
            // There is no precondition for migration, so the dialog is available at any time.
            return true;
        }
    }
}
