/*
 * Relays the state and result of two strategies, a geared-motor optimization search and a
 * geared-motor configuration calculation, into properties of its own, and raises this controller's
 * change events for listeners. Initialize subscribes to both strategies' StateChanged and
 * ResultChanged events and Deinitialize removes the same four handlers, so the two calls belong in
 * pairs. SetAlternativeGearedMotor builds base-type information for a chosen alternative, fetches
 * its default load factors synchronously and passes both, with a configuration, to the axis.
 * StartCalc only forwards to the configuration strategy, whose outcome comes back through the
 * relayed events.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.GearedMotor
{
    public class GearBoxOptimizationController : IController
    {
        private readonly GearBoxOptimizationControllerStrategy _optimizationStrategy;
        private readonly StartConfigurationMotorSelectorControllerStrategy _configurationStrategy;
        /// <summary>
        /// Captured once in the constructor and not refreshed if the axis later gets another motor;
        /// null when the axis is null.
        /// </summary>
        private readonly IMotor _motor;
        private readonly IAxis _axis;

        private GetAvailableGearedMotorResult _optimizationResult;
        private SearchServiceState _optimizationState = SearchServiceState.Initial;

        private IConfiguration _configurationResult;
        private SearchServiceState _configurationState = SearchServiceState.Initial;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public SearchServiceState GearedMotorOptimizationState
        {
            get => _optimizationState;
            set
            {
                // The equality guard means repeated assignments of the same state raise
                // GearedMotorOptimizationStateChanged once, not once per assignment.
                if (value == _optimizationState) return;

                _optimizationState = value;
                GearedMotorOptimizationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public GetAvailableGearedMotorResult GearedMotorOptimizationResult
        {
            get => _optimizationResult;
            // There is no equality guard here, so every assignment raises
            // GearedMotorOptimizationResultChanged, even when the same result object is assigned
            // again.
            set
            {
                _optimizationResult = value;
                GearedMotorOptimizationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState ConfigurationState
        {
            get => _configurationState;
            set
            {
                if (value == _configurationState) return;

                _configurationState = value;
                ConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IConfiguration ConfigurationResult
        {
            get => _configurationResult;
            set
            {
                // Reference equality only: a different configuration object with equal content
                // still counts as a change and raises ConfigurationResultChanged.
                if (ReferenceEquals(_configurationResult, value)) return;

                _configurationResult = value;
                ConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ConfigurationStateChanged;

        public event EventHandler ConfigurationResultChanged;

        public event EventHandler GearedMotorOptimizationStateChanged;

        public event EventHandler GearedMotorOptimizationResultChanged;

        public GearBoxOptimizationController(IAxis axis,
            GearBoxOptimizationControllerStrategy optimizationStrategy,
            StartConfigurationMotorSelectorControllerStrategy configurationStrategy, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection
            ,IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        {
            _axis = axis;
            // The null-conditional call leaves _motor null when no axis is given, instead of
            // throwing here.
            _motor = axis?.GetMotor();

            _optimizationStrategy = optimizationStrategy;
            _configurationStrategy = configurationStrategy;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice without Deinitialize makes
        /// every handler run twice per strategy event.
        /// </summary>
        public void Initialize()
        {
            _optimizationStrategy.ResultChanged += OnGearedMotorOptimizationResultChanged;
            _optimizationStrategy.StateChanged += OnGearedMotorOptimizationStateChanged;

            _configurationStrategy.ResultChanged += OnConfigurationResultChanged;
            _configurationStrategy.StateChanged += OnConfigurationStateChanged;
        }

        public void Deinitialize()
        {
            _optimizationStrategy.ResultChanged -= OnGearedMotorOptimizationResultChanged;
            _optimizationStrategy.StateChanged -= OnGearedMotorOptimizationStateChanged;

            _configurationStrategy.ResultChanged -= OnConfigurationResultChanged;
            _configurationStrategy.StateChanged -= OnConfigurationStateChanged;
        }

        private void OnGearedMotorOptimizationResultChanged(object sender, EventArgs e)
        {
            if (_optimizationStrategy == null)
            {
                return;
            }

            // The event arguments are empty, so the value is read back from the strategy's current
            // Result.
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

        private void OnConfigurationResultChanged(object sender, EventArgs e)
        {
            if (_configurationStrategy == null)
            {
                return;
            }

            // Unwraps the Configuration from the strategy result, so the strategy's Result must be
            // non-null whenever it raises ResultChanged, or this line throws.
            ConfigurationResult = _configurationStrategy.Result.Configuration;
        }

        private void OnConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_configurationStrategy == null)
            {
                return;
            }

            ConfigurationState = _configurationStrategy.State;
        }

        /// <summary>
        /// Both arguments are required and checked before any state is touched, so a null argument
        /// changes nothing on the axis.
        /// </summary>
        public void SetAlternativeGearedMotor(AlternativeGearedMotor alternativeMotor, IConfiguration configuration)
        {
            if (alternativeMotor == null)
            {
                throw new ArgumentNullException(nameof(alternativeMotor));
            }

            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Only the alternative's data id, order number, series and manufacturer info are
            // carried over; the other two constructor arguments are passed as null.
            var newSelectedMotor = new MotorBasetypeInformation(alternativeMotor.MotorDataId, alternativeMotor.MotorOrderNumber, alternativeMotor.MotorSeries,
                null, alternativeMotor.ManufacturerInfo, null);

            // The factors are looked up for the alternative motor's data id, not for the motor
            // currently on the axis.
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(alternativeMotor.MotorDataId);

            _axis.SetMotorWithOptions(newSelectedMotor, loadFactorsForSimpleSelection, configuration);
        }

        public void StartCalc(string gearedMotorOrderNumber, MotorProductDataId motorProductDataId, Connection? connection)
        {
            // Only starts the calculation; this controller sees its state and result only through
            // the configuration strategy events subscribed in Initialize.
            _configurationStrategy.StartCalcGearedMotor(gearedMotorOrderNumber, motorProductDataId);
        }

        /// <summary>
        /// Builds the service input from the data id, the auxiliary factory and the axis, then
        /// blocks on RequestSync until the service answers. The four raw factors are each wrapped
        /// in an SZDouble and passed in this order: base-load speed, base-load torque, overload
        /// speed, overload torque.
        /// </summary>
        internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
        {
            GetDefaultFactorsForSimpleSelectionInput getDefaultFactorsForSimpleSelectionInput =
                GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, _axis);
            var getDefaultFactorsForSimpleSelectionResult = _getDefaultFactorsForSimpleSelection
                .RequestSync(getDefaultFactorsForSimpleSelectionInput);

            return new LoadFactorsForSimpleSelection(new SZDouble(getDefaultFactorsForSimpleSelectionResult.BaseLoadSpeedFactor),
                new SZDouble(getDefaultFactorsForSimpleSelectionResult.BaseLoadTorqueFactor),
                new SZDouble(getDefaultFactorsForSimpleSelectionResult.OverloadSpeedFactor), new SZDouble(getDefaultFactorsForSimpleSelectionResult.OverloadTorqueFactor));
        }
    }
}
