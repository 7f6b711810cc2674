/*
 * Lets the user step an adapter geared motor selection to a neighbouring alternative: the next or
 * previous gear ratio, gearbox size or motor power. Initialize builds three strategies, one
 * controller that uses them, and three state machines that pair each service with a strategy. It
 * then subscribes to the controller's events, which set IsPending, refresh the six commands and
 * block or release popup input. Running a command stores the chosen alternative in
 * _alternativeAdapterGearedMotor and calls StartCalc. When the controller reports that motor
 * configuration succeeded, that alternative is applied. Initialize must run before any command,
 * event or Deinitialize.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Icons;
using ImageProvider = Desktop.Common.UI.Icons.ImageProvider;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using System;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
    /// <summary>
    /// Exposes the six stepping commands, their icons and the pending state for binding, and owns
    /// the controller and state machines it builds in Initialize.
    /// </summary>
    public class AdapterGearBoxOptimizationViewModel : BindableBase, IViewModel
    {
        #region private members

        /// <summary>
        /// Mirrors whether the optimization search is pending or running. The CanExecute methods
        /// also read it directly to disable every command while a search is in progress.
        /// </summary>
        private bool _isPending;
        /// <summary>
        /// Initialize resets this through the field rather than the property, so that reset raises
        /// no change notification.
        /// </summary>
        private bool _errorOccurred;
        /// <summary>
        /// Stays null until Initialize. The CanExecute methods reach it through ?. so they return
        /// false rather than throw before then.
        /// </summary>
        private AdapterGearBoxOptimizationController _optimizationController = null;
        /// <summary>
        /// Pairs the available-geared-motor service with the optimization strategy that the
        /// controller also holds.
        /// </summary>
        private ControllerStateMachine<IServiceBase<
            GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>,
            GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>
            _gearedMotorsOptimizationStateMachine;
        /// <summary>
        /// Shares the _startConfiguration service with _motorConfigurationStateMachine. The two
        /// differ only in the strategy they are given.
        /// </summary>
        private ControllerStateMachine<IServiceBase<
            StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult>
            _gearBoxConfigurationStateMachine;
        private ControllerStateMachine<IServiceBase<
            StartConfigurationInput, StartConfigurationResult>,
            StartConfigurationInput, StartConfigurationResult>
            _motorConfigurationStateMachine;
        private readonly IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult> _getAvailableAdapterGearedMotor;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private AdapterGearBoxOptimizationControllerStrategy _optimizationStrategy;
        private StartConfigurationMotorSelectorControllerStrategy _gearBoxConfigurationStrategy;
        private StartConfigurationMotorSelectorControllerStrategy _motorConfigurationStrategy;
        /// <summary>
        /// Holds the alternative picked by the last command. It stays set after being applied, so
        /// OnMotorConfigurationStateChanged applies it on each later motor configuration success.
        /// </summary>
        private AlternativeAdapterGearedMotor _alternativeAdapterGearedMotor;
        private readonly ISizerGlobalization _globalization;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IChangeObserver _changeObserver;
        private readonly IAxis _axis;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;


        /// <summary>
        /// Passed to each of the three state machines in Initialize.
        /// </summary>
        private ISizerLogger Logger { get; }

        #endregion

        #region constructor

        /// <summary>
        /// Only stores dependencies; no strategy, controller, state machine or command exists until
        /// Initialize runs.
        /// </summary>
        public AdapterGearBoxOptimizationViewModel(
            IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult> getAvailableAdapterGearedMotor,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            ISizerPluginPopUpService popupService,
            ISizerGlobalization globalization,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger)
        {
            _globalization = globalization;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _axis = axis;
            _changeObserver = changeObserver;
            _getAvailableAdapterGearedMotor = getAvailableAdapterGearedMotor;
            _startConfiguration = startConfiguration;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _popupService = popupService;
            Logger = logger;
            _configInputBuilderFactory = configInputBuilderFactory;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Each read builds a new BitmapIconResource, and the same holds for the other five icon
        /// properties.
        /// </summary>
        public BitmapIconResource SetNextGearRatioIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextBiggerGearboxRatioImage
                };
            }
        }

        public BitmapIconResource SetPreviousGearRatioIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextSmallerGearboxRatioImage
                };
            }
        }

        public BitmapIconResource SetNextGearSizeIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextBiggerGearboxSizeImage
                };
            }
        }

        public BitmapIconResource SetPreviousGearSizeIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextSmallerGearboxSizeImage
                };
            }
        }

        public BitmapIconResource SetNextMotorPowerIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextBiggerMotorImage
                };
            }
        }

        public BitmapIconResource SetPreviousMotorPowerIcon
        {
            get
            {
                return new BitmapIconResource()
                {
                    BitmapIconSource = ImageProvider.NextSmallerMotorImage
                };
            }
        }

        /// <summary>
        /// SetProperty from Prism's BindableBase stores the value and notifies bindings only when
        /// it differs from the current one.
        /// </summary>
        public bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                SetProperty(ref _isPending, value);
            }
        }

        public bool ErrorOccurred
        {
            get
            {
                return _errorOccurred;
            }
            set
            {
                SetProperty(ref _errorOccurred, value);
            }
        }

        /// <summary>
        /// All six commands stay null until Initialize creates them, and only this class can
        /// replace them.
        /// </summary>
        public DelegateCommand SetPreviousGearRatio { get; private set; }

        public DelegateCommand SetNextGearRatio { get; private set; }

        public DelegateCommand SetPreviousGearSize { get; private set; }

        public DelegateCommand SetNextGearSize { get; private set; }

        public DelegateCommand SetPreviousMotorPower { get; private set; }

        public DelegateCommand SetNextMotorPower { get; private set; }

        #endregion

        #region public methods

        /// <summary>
        /// Strategies are created first because the controller and the state machines must share
        /// the same strategy instances. The controller is initialized before any handler is
        /// attached.
        /// </summary>
        public void Initialize()
        {
            _optimizationStrategy = new AdapterGearBoxOptimizationControllerStrategy(_axis,
                _changeObserver,
                _auxiliaryInterfacesFactory.ConverterDataProviderFactory,
                _auxiliaryInterfacesFactory.AxisDataForMotorFactory);

            // The gearbox and motor strategies differ only in product type. Both take the culture
            // current at the time Initialize runs.
            _gearBoxConfigurationStrategy = new StartConfigurationMotorSelectorControllerStrategy(
                _axis,
                DetailedConfigurationProductType.GearBoxForAdapterGearedMotor,
                _globalization.GetCurrentCulture(),
                _configInputBuilderFactory);

            _motorConfigurationStrategy = new StartConfigurationMotorSelectorControllerStrategy(
                _axis,
                DetailedConfigurationProductType.MotorForAdapterGearedMotor,
                _globalization.GetCurrentCulture(),
                _configInputBuilderFactory);

            _optimizationController = new AdapterGearBoxOptimizationController(_axis,
                _optimizationStrategy,
                _gearBoxConfigurationStrategy,
                _motorConfigurationStrategy,
                _getDefaultFactorsForSimpleSelection,
                _auxiliaryInterfacesFactory);

            _optimizationController.Initialize();

            // State changes and result changes both go to one handler, because command
            // availability depends on both the result and the pending flag.
            _optimizationController.GearedMotorOptimizationStateChanged += OnOptimizationChanged;
            _optimizationController.GearedMotorOptimizationResultChanged += OnOptimizationChanged;
            _optimizationController.GearBoxConfigurationStateChanged += OnGearBoxConfigurationStateChanged;
            _optimizationController.MotorConfigurationStateChanged += OnMotorConfigurationStateChanged;

            // Built with the same _optimizationStrategy instance handed to the controller above.
            _gearedMotorsOptimizationStateMachine = new ControllerStateMachine<IServiceBase<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>,
                GetAvailableAdapterGearedMotorInput,
                GetAvailableAdapterGearedMotorResult>(_getAvailableAdapterGearedMotor, _optimizationStrategy, Logger);

            _gearBoxConfigurationStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                StartConfigurationInput,
                StartConfigurationResult>(_startConfiguration, _gearBoxConfigurationStrategy, Logger);


            _motorConfigurationStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                StartConfigurationInput,
                StartConfigurationResult>(_startConfiguration, _motorConfigurationStrategy, Logger);

            // Setting IsPending through the property notifies bindings that the view starts out
            // not pending.
            IsPending = false;
            _errorOccurred = false;

            // Each command pairs an execute handler with a check for the matching alternative. For
            // example, SetNextGearRatio is enabled only when NextGearRatioAlternativeMotor is
            // non-null.
            SetPreviousGearRatio = new DelegateCommand(OnSetPreviousGearRatio, OnSetPreviousGearRatioCommandCanExecute);
            SetNextGearRatio = new DelegateCommand(OnSetNextGearRatio, OnSetNextGearRatioCommandCanExecute);
            SetPreviousGearSize = new DelegateCommand(OnSetPreviousGearSize, OnSetPreviousGearSizeCommandCanExecute);
            SetNextGearSize = new DelegateCommand(OnSetNextGearSize, OnSetNextGearSizeCommandCanExecute);
            SetPreviousMotorPower = new DelegateCommand(OnSetPreviousMotorPower, OnSetPreviousMotorPowerCommandCanExecute);
            SetNextMotorPower = new DelegateCommand(OnSetNextMotorPower, OnSetNextMotorPowerCommandCanExecute);

            // The commands already exist at this point, so a controller event raised from here on
            // finds them non-null in OnOptimizationChanged.
            _gearedMotorsOptimizationStateMachine.Initialize();
            _gearBoxConfigurationStateMachine.Initialize();
            _motorConfigurationStateMachine.Initialize();
        }

        /// <summary>
        /// Releases popup input first, in case a configuration left it blocked. It then stops the
        /// state machines and detaches the handlers. Calling it before Initialize meets null
        /// fields, and the commands are left in place.
        /// </summary>
        public void Deinitialize()
        {
            _popupService.ReleaseUserInput();

            _gearedMotorsOptimizationStateMachine.Deinitialize();
            _gearBoxConfigurationStateMachine.Deinitialize();
            _motorConfigurationStateMachine.Deinitialize();

            _optimizationController.GearedMotorOptimizationStateChanged -= OnOptimizationChanged;
            _optimizationController.GearedMotorOptimizationResultChanged -= OnOptimizationChanged;
            _optimizationController.GearBoxConfigurationStateChanged -= OnGearBoxConfigurationStateChanged;
            _optimizationController.MotorConfigurationStateChanged -= OnMotorConfigurationStateChanged;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Asks the UI to re-query all six commands, then maps the optimization state to IsPending.
        /// </summary>
        private void OnOptimizationChanged(object sender, EventArgs e)
        {
            SetPreviousGearRatio.RaiseCanExecuteChanged();
            SetNextGearRatio.RaiseCanExecuteChanged();
            SetPreviousGearSize.RaiseCanExecuteChanged();
            SetNextGearSize.RaiseCanExecuteChanged();
            SetPreviousMotorPower.RaiseCanExecuteChanged();
            SetNextMotorPower.RaiseCanExecuteChanged();

            // Pending and ServiceIsRunning set IsPending to true, while ServiceSucceeded and
            // ServiceFailed set it to false. Any other value leaves it unchanged.
            switch (_optimizationController.GearedMotorOptimizationState)
            {
                case SearchServiceState.Pending:
                    IsPending = true;
                    break;

                case SearchServiceState.ServiceIsRunning:
                    IsPending = true;
                    break;

                case SearchServiceState.ServiceSucceeded:
                    IsPending = false;
                    break;

                case SearchServiceState.ServiceFailed:
                    IsPending = false;
                    break;
            }
        }

        /// <summary>
        /// Blocks popup input only while the gearbox configuration runs. Input is released only by
        /// the motor handler on success or by Deinitialize.
        /// </summary>
        private void OnGearBoxConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_optimizationController.GearBoxConfigurationState == SearchServiceState.ServiceIsRunning)
            {
                _popupService.BlockUserInput();
            }
        }

        private void OnMotorConfigurationStateChanged(object sender, EventArgs e)
        {
            // Only ServiceIsRunning and ServiceSucceeded act. Pending and ServiceFailed leave
            // popup input as it is, so a block set while running stays in place.
            switch (_optimizationController.MotorConfigurationState)
            {
                case SearchServiceState.ServiceIsRunning:
                    _popupService.BlockUserInput();
                    break;
                case SearchServiceState.Pending:
                case SearchServiceState.ServiceFailed:
                    break;
                case SearchServiceState.ServiceSucceeded:
                    // Null until a command has run. A success reported before then applies
                    // nothing, but popup input is still released below.
                    if (_alternativeAdapterGearedMotor is not null)
                    {
                        // Hands the stored alternative to the controller along with both
                        // configuration results the controller currently holds.
                        _optimizationController.SetAlternativeGearedMotor(
                            _alternativeAdapterGearedMotor,
                            _optimizationController.GearBoxConfigurationResult,
                            _optimizationController.MotorConfigurationResult);
                    }
                    _popupService.ReleaseUserInput();

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the configuration check for the stored alternative from its motor order number,
        /// raw gearbox order number and motor data id. It needs a non-null alternative; the
        /// matching CanExecute ensures this when the call comes through a command.
        /// </summary>
        private void StartCheckingAlternativeMotorsConfiguration()
        {
            _optimizationController.StartCalc(_alternativeAdapterGearedMotor.MotorOrderNumber,
                _alternativeAdapterGearedMotor.GearboxOrdernumberRaw,
                _alternativeAdapterGearedMotor.MotorDataId);
        }

        /// <summary>
        /// Each execute handler reads one alternative from the current optimization result and
        /// starts the check. The six handlers differ only in which property they read.
        /// </summary>
        private void OnSetNextMotorPower()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextMotorSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousMotorPower()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousMotorSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetNextGearSize()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextGearBoxSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousGearSize()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousGearBoxSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetNextGearRatio()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextGearRatioAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousGearRatio()
        {
            _alternativeAdapterGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousGearRatioAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        /// <summary>
        /// Returns true only when the controller, its result and the matching alternative all exist
        /// and no search is pending. For example, a result whose NextMotorSizeAlternativeMotor is
        /// null disables the command even when idle.
        /// </summary>
        private bool OnSetNextMotorPowerCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.NextMotorSizeAlternativeMotor != null && !_isPending;
        }

        /// <summary>
        /// Same rule as OnSetNextMotorPowerCommandCanExecute, checking
        /// PreviousMotorSizeAlternativeMotor instead; the four methods below follow it with their
        /// own alternative.
        /// </summary>
        private bool OnSetPreviousMotorPowerCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.PreviousMotorSizeAlternativeMotor != null && !_isPending;
        }

        private bool OnSetNextGearSizeCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.NextGearBoxSizeAlternativeMotor != null && !_isPending;
        }

        private bool OnSetPreviousGearSizeCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.PreviousGearBoxSizeAlternativeMotor != null && !_isPending;
        }

        private bool OnSetNextGearRatioCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.NextGearRatioAlternativeMotor != null && !_isPending;
        }

        private bool OnSetPreviousGearRatioCommandCanExecute()
        {
            return _optimizationController?.GearedMotorOptimizationResult?.PreviousGearRatioAlternativeMotor != null && !_isPending;
        }

        #endregion
    }
}
