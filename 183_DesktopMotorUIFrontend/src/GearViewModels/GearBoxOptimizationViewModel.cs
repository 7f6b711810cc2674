/*
 * Drives a view that moves a geared motor to a neighbouring alternative: the next or previous gear
 * ratio, gearbox size or motor power. Initialize builds two controller strategies and a
 * GearBoxOptimizationController that uses them. It also builds two ControllerStateMachine
 * instances, one per service, and each shares its strategy with the controller. The controller's
 * optimization events refresh the six commands and the IsPending flag. A command stores the chosen
 * alternative and asks the controller to start a configuration calculation for it. When that
 * configuration succeeds, the stored alternative goes back to the controller with the result and
 * blocked user input is released.
 */
using System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Cyravex.Base.Ui.Controls;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Icons;
using ImageProvider = Desktop.Common.UI.Icons.ImageProvider;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Common.Infrastructure.Commons.Observer;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.UI.Backend;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// The controller, strategies, state machines and commands are created in Initialize rather
    /// than in the constructor, so they stay null until Initialize has run.
    /// </summary>
    public class GearBoxOptimizationViewModel : BindableBase, IViewModel
    {
        private readonly ISizerGlobalization _globalization;
        private readonly IAxis _axis;
        /// <summary>
        /// Runs the available-geared-motor service; it is built with the same optimization strategy
        /// instance that the controller receives.
        /// </summary>
        private ControllerStateMachine<IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>,
                                        GetAvailableGearedMotorInput,
                                        GetAvailableGearedMotorResult>
                                            _gearedMotorsOptimizationStateMachine;
        /// <summary>
        /// Runs the start-configuration service with the same configuration strategy instance that
        /// the controller receives.
        /// </summary>
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>,
                                       StartConfigurationInput,
                                       StartConfigurationResult>
                                            _configurationStateMachine;

        private readonly ISizerPluginPopUpService _popupService;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Every CanExecute method reads _isPending directly, so a pending optimization disables
        /// all six commands.
        /// </summary>
        private bool _isPending;
        private bool _errorOccurred;
        private GearBoxOptimizationController _optimizationController;
        private readonly IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> _getAvailableGearedMotor;
        private readonly IServiceBase<StartConfigurationInput, StartConfigurationResult> _startConfiguration;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        /// <summary>
        /// Both strategies are created once per Initialize call and shared by the controller and
        /// the matching state machine.
        /// </summary>
        private GearBoxOptimizationControllerStrategy _optimizationStrategy;
        private StartConfigurationMotorSelectorControllerStrategy _configurationStrategy;
        private IConfigInputBuilderFactory _configInputBuilderFactory;

        /// <summary>
        /// Alternative chosen by the last executed command. It is set before StartCalc, read again
        /// when the configuration succeeds, and not cleared afterwards.
        /// </summary>
        private AlternativeGearedMotor _alternativeGearedMotor;

        private ISizerLogger Logger { get; }

        #region Constructor

        /// <summary>
        /// Only stores the injected dependencies; nothing is created or subscribed here, so the
        /// view model cannot be used until Initialize is called.
        /// </summary>
        public GearBoxOptimizationViewModel( ISizerGlobalization globalization,
                                             IAxis axis,
                                             IChangeObserver changeObserver,
                                             IServiceBase<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> getAvailableGearedMotor,
                                             IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                             IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
                                             ISizerPluginPopUpService popupService,
                                             IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
                                             IConfigInputBuilderFactory configInputBuilderFactory,
                                             ISizerLogger logger )
        {
            _globalization = globalization;
            _axis = axis;
            _changeObserver = changeObserver;
            _getAvailableGearedMotor = getAvailableGearedMotor;
            _startConfiguration = startConfiguration;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _popupService = popupService;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            Logger = logger;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each icon getter returns a new BitmapIconResource on every read, wrapping the matching
        /// image from ImageProvider; no instance is cached.
        /// </summary>
        public BitmapIconResource SetNextGearRatioIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextBiggerGearboxRatioImage };
            }
        }

        public BitmapIconResource SetPreviousGearRatioIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextSmallerGearboxRatioImage };
            }
        }

        public BitmapIconResource SetNextGearSizeIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextBiggerGearboxSizeImage };
            }
        }

        public BitmapIconResource SetPreviousGearSizeIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextSmallerGearboxSizeImage };
            }
        }

        public BitmapIconResource SetNextMotorPowerIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextBiggerMotorImage };
            }
        }

        public BitmapIconResource SetPreviousMotorPowerIcon
        {
            get
            {
                return new BitmapIconResource { BitmapIconSource = ImageProvider.NextSmallerMotorImage };
            }
        }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value actually changes.
        /// OnOptimizationChanged sets IsPending from the controller's optimization state, and every
        /// CanExecute method reads it through its field.
        /// </summary>
        public bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                SetProperty( ref _isPending, value );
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
                SetProperty( ref _errorOccurred, value );
            }
        }

        /// <summary>
        /// The six commands are assigned in Initialize and are null before that. Each pairs an
        /// Execute method that picks one alternative with a CanExecute method that checks the same
        /// alternative.
        /// </summary>
        public DelegateCommand SetPreviousGearRatio{ get; private set; }

        public DelegateCommand SetNextGearRatio{ get; private set; }

        public DelegateCommand SetPreviousGearSize{ get; private set; }

        public DelegateCommand SetNextGearSize{ get; private set; }

        public DelegateCommand SetPreviousMotorPower{ get; private set; }

        public DelegateCommand SetNextMotorPower{ get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize View and its belonging ViewModel. In addition, we register all user
        /// input.
        /// </summary>
        public void Initialize()
        {
            // The configuration strategy is fixed to the GearedMotor product type and receives the
            // culture returned by the globalization service at this call.
            _optimizationStrategy = new GearBoxOptimizationControllerStrategy( _axis,
                _changeObserver,
                _auxiliaryInterfacesFactory.ConverterDataProviderFactory,
                _auxiliaryInterfacesFactory.AxisDataForMotorFactory);
            _configurationStrategy = new StartConfigurationMotorSelectorControllerStrategy( _axis, 
                Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.DetailedConfigurationProductType.GearedMotor, 
                _globalization.GetCurrentCulture(),
                _configInputBuilderFactory);

            // The controller receives both strategies, so it and the two state machines built
            // below work on the same strategy objects.
            _optimizationController = new GearBoxOptimizationController( _axis, 
                        _optimizationStrategy, 
                        _configurationStrategy,
                        _getDefaultFactorsForSimpleSelection,
                        _auxiliaryInterfacesFactory );
            _optimizationController.Initialize();
            // The optimization state event and the result event go to one handler, because either
            // can change which alternatives exist or whether a search is pending.
            _optimizationController.GearedMotorOptimizationStateChanged += OnOptimizationChanged;
            _optimizationController.GearedMotorOptimizationResultChanged += OnOptimizationChanged;
            _optimizationController.ConfigurationStateChanged += OnConfigurationStateChanged;

            _gearedMotorsOptimizationStateMachine = new ControllerStateMachine<IServiceBase<GetAvailableGearedMotorInput,
                                                                                            GetAvailableGearedMotorResult>, GetAvailableGearedMotorInput,
                                                                                            GetAvailableGearedMotorResult>
                                                                                            ( _getAvailableGearedMotor,
                                                                                              _optimizationStrategy,
                                             Logger );

            _configurationStateMachine = new ControllerStateMachine<IServiceBase<StartConfigurationInput,
                                                                                            StartConfigurationResult>, StartConfigurationInput,
                                                                                            StartConfigurationResult>
                                                                                            ( _startConfiguration,
                                                                                              _configurationStrategy,
                                             Logger );

            // IsPending is set through its setter and notifies the view, while the error flag is
            // written straight to its field.
            IsPending = false;
            _errorOccurred = false;

            // OnOptimizationChanged calls RaiseCanExecuteChanged on all six commands, so they are
            // created here before the state machines are initialized on the following lines.
            SetPreviousGearRatio = new DelegateCommand( OnSetPreviousGearRatio, OnSetPreviousGearRatioCommandCanExecute );
            SetNextGearRatio = new DelegateCommand( OnSetNextGearRatio, OnSetNextGearRatioCommandCanExecute );
            SetPreviousGearSize = new DelegateCommand( OnSetPreviousGearSize, OnSetPreviousGearSizeCommandCanExecute );
            SetNextGearSize = new DelegateCommand( OnSetNextGearSize, OnSetNextGearSizeCommandCanExecute );
            SetPreviousMotorPower = new DelegateCommand( OnSetPreviousMotorPower, OnSetPreviousMotorPowerCommandCanExecute );
            SetNextMotorPower = new DelegateCommand( OnSetNextMotorPower, OnSetNextMotorPowerCommandCanExecute );

            // The state machines are initialized last, after the controller, its event handlers
            // and the commands are all in place.
            _gearedMotorsOptimizationStateMachine.Initialize();
            _configurationStateMachine.Initialize();

        }
        
        /// <summary>
        /// Deinitialize the belonging viewmodel. 
        /// </summary>
        public void Deinitialize()
        {
            // Input is blocked when the configuration state becomes Pending but released only on
            // ServiceSucceeded. Without this call, a run that failed or was still open when the
            // view closed would leave input blocked.
            _popupService.ReleaseUserInput(); // Just in case, blocked user input shall be released here
            _gearedMotorsOptimizationStateMachine.Deinitialize();
            _configurationStateMachine.Deinitialize();
            // The handlers are detached after the state machines are deinitialized. Deinitialize
            // uses the controller and state machines without null checks, so Initialize must have
            // run first.
            _optimizationController.GearedMotorOptimizationStateChanged -= OnOptimizationChanged;
            _optimizationController.GearedMotorOptimizationResultChanged -= OnOptimizationChanged;
            _optimizationController.ConfigurationStateChanged -= OnConfigurationStateChanged;
        }

        /// <summary>
        /// Handles both optimization events. The commands are refreshed first, then IsPending
        /// follows the state: Pending and ServiceIsRunning set it to true, and ServiceSucceeded and
        /// ServiceFailed set it to false.
        /// </summary>
        private void OnOptimizationChanged( object sender, EventArgs e )
        {
            SetPreviousGearRatio.RaiseCanExecuteChanged();
            SetNextGearRatio.RaiseCanExecuteChanged();
            SetPreviousGearSize.RaiseCanExecuteChanged();
            SetNextGearSize.RaiseCanExecuteChanged();
            SetPreviousMotorPower.RaiseCanExecuteChanged();
            SetNextMotorPower.RaiseCanExecuteChanged();

            switch( _optimizationController.GearedMotorOptimizationState )
            {
                case SearchServiceState.Pending:
                    {
                        IsPending = true;
                    }
                    break;
                case SearchServiceState.ServiceIsRunning:
                    {
                        IsPending = true;
                    }
                    break;
                case SearchServiceState.ServiceSucceeded:
                    {
                        IsPending = false;
                    }
                    break;
                case SearchServiceState.ServiceFailed:
                    {
                        IsPending = false;
                    }
                    break;
                // Any other state leaves IsPending as it was; for example, it stays true if the
                // previous state was ServiceIsRunning.
                default:
                    {
                        // Do nothing   
                    }
                    break;
            }
        }

        /// <summary>
        /// Follows the configuration run started by StartCheckingAlternativeMotorsConfiguration;
        /// user input is blocked while the run is pending and released once it succeeds.
        /// </summary>
        private void OnConfigurationStateChanged( object sender, EventArgs e )
        {
            switch( _optimizationController.ConfigurationState )
            {
                case SearchServiceState.Pending:
                    {
                        _popupService.BlockUserInput();
                    }
                    break;
                case SearchServiceState.ServiceIsRunning:
                    {
                    }
                    break;
                // On success the stored alternative is applied together with the configuration
                // result; the null check covers a success reported before any command has chosen
                // an alternative.
                case SearchServiceState.ServiceSucceeded:
                    {
                        if( _alternativeGearedMotor != null )
                        {
                            _optimizationController.SetAlternativeGearedMotor( _alternativeGearedMotor, _optimizationController.ConfigurationResult );
                        }
                        _popupService.ReleaseUserInput();
                    }
                    break;
                // A failed run leaves _alternativeGearedMotor and the blocked input unchanged;
                // Deinitialize releases the input.
                case SearchServiceState.ServiceFailed:
                    {
                        // Do nothing
                    }
                    break;
                default:
                    {
                        // Do nothing
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes the stored alternative's order number, data id and connection to StartCalc.
        /// Callers must set _alternativeGearedMotor first, because a null value throws here.
        /// </summary>
        private void StartCheckingAlternativeMotorsConfiguration()
        {
            _optimizationController.StartCalc( _alternativeGearedMotor.MotorOrderNumber, _alternativeGearedMotor.MotorDataId, _alternativeGearedMotor.Connection );
        }

        /// <summary>
        /// Each Execute method stores one alternative from the current optimization result and
        /// starts its configuration check; for example, SetNextMotorPower stores
        /// NextMotorSizeAlternativeMotor. Its CanExecute returns true only when that alternative is
        /// not null.
        /// </summary>
        private void OnSetNextMotorPower()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextMotorSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousMotorPower()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousMotorSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetNextGearSize()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextGearBoxSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousGearSize()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousGearBoxSizeAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetNextGearRatio()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.NextGearRatioAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        private void OnSetPreviousGearRatio()
        {
            _alternativeGearedMotor = _optimizationController.GearedMotorOptimizationResult.PreviousGearRatioAlternativeMotor;
            StartCheckingAlternativeMotorsConfiguration();
        }

        /// <summary>
        /// Each CanExecute returns true only when the controller exists, it has an optimization
        /// result, the matching alternative is not null and no optimization is pending. The
        /// null-conditional operators make it return false before Initialize or before any result
        /// exists.
        /// </summary>
        private bool OnSetNextMotorPowerCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.NextMotorSizeAlternativeMotor != null && _isPending == false );
        }

        private bool OnSetPreviousMotorPowerCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.PreviousMotorSizeAlternativeMotor != null && _isPending == false );
        }

        private bool OnSetNextGearSizeCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.NextGearBoxSizeAlternativeMotor != null && _isPending == false );
        }

        private bool OnSetPreviousGearSizeCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.PreviousGearBoxSizeAlternativeMotor != null && _isPending == false );
        }

        private bool OnSetNextGearRatioCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.NextGearRatioAlternativeMotor != null && _isPending == false );
        }

        private bool OnSetPreviousGearRatioCommandCanExecute()
        {
            return ( _optimizationController?.GearedMotorOptimizationResult?.PreviousGearRatioAlternativeMotor != null && _isPending == false );
        }

        #endregion
    }
}
