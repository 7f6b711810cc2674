/*
 * Coordinates a search for adapter geared motors with two configuration runs, one for a gearbox
 * and one for a motor, and mirrors each strategy's state and result into its own properties and
 * events. Initialize subscribes to all three strategies and Deinitialize removes those
 * subscriptions, so the two calls should be paired. StartCalc stores the motor order number and
 * product data id and starts the gearbox configuration. When the gearbox strategy reports success,
 * its state handler starts the motor configuration with the stored values, so the two
 * configurations run one after the other. SetAlternativeGearedMotor applies a chosen alternative
 * to the axis, together with both configurations and default load factors fetched synchronously.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using System;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearBoxOptimizationController : IController
    {
        private readonly IAxis _axis;
        private readonly IMotor _motor;
        private readonly AdapterGearBoxOptimizationControllerStrategy _optimizationStrategy;
        private readonly StartConfigurationMotorSelectorControllerStrategy _gearBoxAdapterConfigurationControllerStrategy;
        private readonly StartConfigurationMotorSelectorControllerStrategy _motorConfigurationControllerStrategy;
        private GetAvailableAdapterGearedMotorResult _optimizationResult;
        private IConfiguration _gearBoxConfigurationResult;
        private IConfiguration _motorConfigurationResult;
        /// <summary>
        /// All three states start as ServiceSucceeded. Because the setters raise events only on
        /// change, a first report of ServiceSucceeded raises no event.
        /// </summary>
        private SearchServiceState _optimizationState = SearchServiceState.ServiceSucceeded;
        private SearchServiceState _gearBoxConfigurationState = SearchServiceState.ServiceSucceeded;
        private SearchServiceState _motorConfigurationState = SearchServiceState.ServiceSucceeded;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        /// <summary>
        /// StartCalc sets this field and _motorProductDataId, and they are never cleared. While
        /// either is null, a gearbox success does not start the motor configuration.
        /// </summary>
        private string _motorOrderNumber;
        /// <summary>
        /// Only StartCalc reads this field, which it passes to the gearbox run.
        /// </summary>
        private string _gearboxOrderNumber;
        private MotorProductDataId _motorProductDataId;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public AdapterGearBoxOptimizationController(
            IAxis axis,
            AdapterGearBoxOptimizationControllerStrategy optimizationStrategy,
            StartConfigurationMotorSelectorControllerStrategy gearBoxConfigurationStrategy,
            StartConfigurationMotorSelectorControllerStrategy motorConfigurationStrategy,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory
        )
        {
            _axis = axis;
            _motor = axis?.GetMotor();
            _optimizationStrategy = optimizationStrategy;
            _gearBoxAdapterConfigurationControllerStrategy = gearBoxConfigurationStrategy;
            _motorConfigurationControllerStrategy = motorConfigurationStrategy;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        public SearchServiceState GearedMotorOptimizationState
        {
            get => _optimizationState;
            set
            {
                // Same-value assignments are ignored, so the event fires only on real transitions.
                if (value != _optimizationState)
                {
                    _optimizationState = value;
                    GearedMotorOptimizationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public GetAvailableAdapterGearedMotorResult GearedMotorOptimizationResult
        {
            get => _optimizationResult;
            // Unlike the other mirrored properties, this setter raises its event on every
            // assignment, including repeated or equal results.
            set
            {
                _optimizationResult = value;
                GearedMotorOptimizationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState GearBoxConfigurationState
        {
            get => _gearBoxConfigurationState;
            set
            {
                if (value != _gearBoxConfigurationState)
                {
                    _gearBoxConfigurationState = value;
                    GearBoxConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public IConfiguration GearBoxConfigurationResult
        {
            get => _gearBoxConfigurationResult;
            set
            {
                // On interface-typed operands this comparison checks references. Assigning the
                // same instance again raises no event, while an equal but separate instance does.
                if (_gearBoxConfigurationResult != value)
                {
                    _gearBoxConfigurationResult = value;
                    GearBoxConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public SearchServiceState MotorConfigurationState
        {
            get => _motorConfigurationState;
            set
            {
                if (value != _motorConfigurationState)
                {
                    _motorConfigurationState = value;
                    MotorConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public IConfiguration MotorConfigurationResult
        {
            get => _motorConfigurationResult;
            set
            {
                if (_motorConfigurationResult != value)
                {
                    _motorConfigurationResult = value;
                    MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler GearBoxConfigurationStateChanged;

        public event EventHandler GearBoxConfigurationResultChanged;

        public event EventHandler MotorConfigurationStateChanged;

        public event EventHandler MotorConfigurationResultChanged;

        public event EventHandler GearedMotorOptimizationStateChanged;

        public event EventHandler GearedMotorOptimizationResultChanged;

        /// <summary>
        /// Each call adds another subscription. Calling it twice without Deinitialize makes every
        /// handler run twice per strategy event.
        /// </summary>
        public void Initialize()
        {
            _optimizationStrategy.ResultChanged += OnGearedMotorOptimizationResultChanged;
            _optimizationStrategy.StateChanged += OnGearedMotorOptimizationStateChanged;

            _gearBoxAdapterConfigurationControllerStrategy.ResultChanged +=
                OnGearBoxConfigurationResultChanged;
            _gearBoxAdapterConfigurationControllerStrategy.StateChanged +=
                OnGearBoxConfigurationStateChanged;

            _motorConfigurationControllerStrategy.ResultChanged +=
                OnMotorConfigurationResultChanged;
            _motorConfigurationControllerStrategy.StateChanged += OnMotorConfigurationStateChanged;
        }

        /// <summary>
        /// Each handler is removed once, which undoes one Initialize call.
        /// </summary>
        public void Deinitialize()
        {
            _optimizationStrategy.ResultChanged -= OnGearedMotorOptimizationResultChanged;
            _optimizationStrategy.StateChanged -= OnGearedMotorOptimizationStateChanged;

            _gearBoxAdapterConfigurationControllerStrategy.ResultChanged -=
                OnGearBoxConfigurationResultChanged;
            _gearBoxAdapterConfigurationControllerStrategy.StateChanged -=
                OnGearBoxConfigurationStateChanged;

            _motorConfigurationControllerStrategy.ResultChanged -=
                OnMotorConfigurationResultChanged;
            _motorConfigurationControllerStrategy.StateChanged -= OnMotorConfigurationStateChanged;
        }


        private void OnGearedMotorOptimizationResultChanged(object sender, EventArgs e)
        {
            if (_optimizationStrategy == null)
            {
                return;
            }

            GearedMotorOptimizationResult = _optimizationStrategy.Result;
        }

        private void OnGearedMotorOptimizationStateChanged(object sender, EventArgs e)
        {
            if (_optimizationStrategy == null)
            {
                return;
            }

            GearedMotorOptimizationState = _optimizationStrategy.State;
        }

        private void OnGearBoxConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_gearBoxAdapterConfigurationControllerStrategy == null)
            {
                return;
            }

            // Only the Configuration part of the strategy's result is kept.
            GearBoxConfigurationResult =
                _gearBoxAdapterConfigurationControllerStrategy.Result.Configuration;
        }

        private void OnGearBoxConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_gearBoxAdapterConfigurationControllerStrategy == null)
            {
                return;
            }

            // Every success report from the gearbox strategy starts the motor run again, as long
            // as StartCalc has supplied the values. The run uses the motor order number but the
            // same product data id the gearbox run used. The motor run is started before the
            // gearbox state is mirrored below.
            if (_gearBoxAdapterConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded &&
                _motorOrderNumber != null && _motorProductDataId != null)
            {
                _motorConfigurationControllerStrategy.StartCalcAdapterGearedMotor(
                    _motorOrderNumber,
                    _motorProductDataId,
                    false
                );
            }

            GearBoxConfigurationState = _gearBoxAdapterConfigurationControllerStrategy.State;
        }

        private void OnMotorConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_motorConfigurationControllerStrategy == null)
            {
                return;
            }

            // Only the Configuration part of the strategy's result is kept.
            MotorConfigurationResult = _motorConfigurationControllerStrategy.Result.Configuration;
        }

        private void OnMotorConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_motorConfigurationControllerStrategy == null)
            {
                return;
            }

            MotorConfigurationState = _motorConfigurationControllerStrategy.State;
        }


        public void SetAlternativeGearedMotor(AlternativeAdapterGearedMotor alternativeMotor,
            IConfiguration gearBoxConfiguration, IConfiguration motorConfiguration)
        {
            // All three arguments are required. Each null is rejected before anything is built or
            // the axis is touched.
            if (alternativeMotor == null)
            {
                throw new ArgumentNullException(nameof(alternativeMotor));
            }

            if (gearBoxConfiguration == null)
            {
                throw new ArgumentNullException(nameof(gearBoxConfiguration));
            }

            if (motorConfiguration == null)
            {
                throw new ArgumentNullException(nameof(motorConfiguration));
            }

            // The motor is built from the alternative's data id, order number, series and the
            // motor and gearbox manufacturer info. The fourth argument is passed as null.
            MotorBasetypeInformation motor = new MotorBasetypeInformation(
                alternativeMotor.MotorDataId,
                alternativeMotor.MotorOrderNumber,
                alternativeMotor.MotorSeries,
                null,
                alternativeMotor.MotorManufacturerInfo,
                alternativeMotor.GearboxManufacturerInfo
            );

            // This is a blocking service call. See GetLoadFactorsForSimpleSelection.
            LoadFactorsForSimpleSelection loadFactors =
                GetLoadFactorsForSimpleSelection(alternativeMotor.MotorDataId);


            // The motor, its load factors and both configurations are handed to the axis in a
            // single call.
            _axis.SetMotorWithOptions(motor, loadFactors, motorConfiguration, gearBoxConfiguration);
        }

        public void StartCalc(string gearedMotorOrderNumber, string gearboxOrdernumber, MotorProductDataId motorProductDataId)
        {
            // All three values are stored before anything starts, because
            // OnGearBoxConfigurationStateChanged reads _motorOrderNumber and _motorProductDataId
            // later to start the motor run.
            _motorOrderNumber = gearedMotorOrderNumber ?? throw new ArgumentNullException(nameof(gearedMotorOrderNumber));
            _gearboxOrderNumber = gearboxOrdernumber ?? throw new ArgumentNullException(nameof(gearboxOrdernumber));
            _motorProductDataId = motorProductDataId ?? throw new ArgumentNullException(nameof(motorProductDataId));

            // Only the gearbox run starts here. The motor run follows from the gearbox success
            // notification.
            _gearBoxAdapterConfigurationControllerStrategy.StartCalcAdapterGearedMotor(_gearboxOrderNumber, _motorProductDataId, false);
        }

        internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
        {
            // The service input is built from the product data id, the auxiliary interfaces
            // factory and the axis.
            GetDefaultFactorsForSimpleSelectionInput input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(
                motorProductDataId,
                _auxiliaryInterfacesFactory,
                _axis
            );

            // RequestSync blocks until the service returns its result.
            GetDefaultFactorsForSimpleSelectionResult result = _getDefaultFactorsForSimpleSelection.RequestSync(input);

            // The four factors are wrapped in order: base-load speed, base-load torque, overload
            // speed and overload torque.
            return new LoadFactorsForSimpleSelection(
                new SZDouble(result.BaseLoadSpeedFactor),
                new SZDouble(result.BaseLoadTorqueFactor),
                new SZDouble(result.OverloadSpeedFactor),
                new SZDouble(result.OverloadTorqueFactor)
            );
        }
    }
}
