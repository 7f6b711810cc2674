/*
 * Validates an axis that carries an alien motor. The strategy is both the broker strategy and the
 * change listener. It registers with the change observer for notifications on the axis and on the
 * axis's alien motor, keeps that motor in Motor, builds service input from it, and writes results
 * back to it. Motor is assigned only when motor events are registered, so it stays null until
 * RegisterForEvents has run on an axis that has an alien motor. The broker builds one strategy per
 * axis and pairs it with the validation service in a BrokerStateMachine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Broker.ValidateAlienMotor
{
    public class ValidateAlienMotorBrokerStrategy : IBrokerStrategy<AlienMotorDetailsAndValidateInput, ValidateAlienMotorResult>, IChangeNotifiable
    {
        protected IAxis Axis { get; }

        /// <summary>
        /// Cleared by UnRegisterEventsOnMotor and set only by RegisterEventsOnMotor. Every write to
        /// it is null-conditional, so results are dropped while no motor is registered.
        /// </summary>
        protected IAlienMotor Motor { get; set; }

        protected IChangeObserver ChangeObserver { get; set; }

        protected IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        protected ISizerGlobalization Globalization { get; set; }

        protected ISizerLogging Logging { get; }

        /// <summary>
        /// Axis notification ids registered only while the axis is relevant. The same set instance
        /// is used to register and to unregister them.
        /// </summary>
        private readonly HashSet<Int32> _axisNotifications = new()
        {
            20110,
            60601,
        };

        /// <summary>
        /// Raised after every Notify call, whichever notification arrived.
        /// </summary>
        public event EventHandler InputChanged;

        public ValidateAlienMotorBrokerStrategy(
            IAxis axis, 
            IChangeObserver changeObserver, 
            IConverterDataProviderFactory converterDataProviderFactory,
            ISizerGlobalization globalization, 
            ISizerLogging logging)
        {
            Axis = axis;
            ChangeObserver = changeObserver;
            ConverterDataProviderFactory = converterDataProviderFactory;
            Globalization = globalization;
            Logging = logging;
        }

        public void RegisterForEvents()
        {
            // Id 20013 is registered on the axis regardless of relevance, so creation or removal
            // of the motor is still noticed while no motor events are registered.
            ChangeObserver.Register(this, Axis.Id, new HashSet<Int32> { 20013 });
            RegisterRelevantEvents();
        }

        public void UnregisterFromEvents()
        {
            // The registration made above is removed first, then the relevance-dependent
            // registrations on the axis and the motor.
            ChangeObserver.UnRegister(this, Axis.Id);
            UnRegisterRelevantEvents();
        }

        /// <summary>
        /// A calculation is requested exactly when the axis carries an alien motor; no other input
        /// is checked.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            return IsMotorRelevant();
        }

        private Boolean IsMotorRelevant()
        {
            return Axis.IsAxisWithAlienMotor();
        }

        public AlienMotorDetailsAndValidateInput GetInputData()
        {
            // A converter data provider is fetched for the axis on every call. The motor-derived
            // parts use Motor as it stood at the last registration.
            var converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(Axis.Id);

            return new AlienMotorDetailsAndValidateInput(
                AlienServiceInputFactory.GetActiveFeatureInfo(Motor),
                AlienServiceInputFactory.GetProductData(Motor),
                AlienServiceInputFactory.GetApplicationRequirements(Motor),
                converterDataProvider,
                AlienServiceInputFactory.GetPortfolioSafetySettings(Axis));
        }

        public ValidationState GetStateOfInputs()
        {
            // Inputs are never reported as incomplete, so the state machine is never held back by
            // this strategy.
            return ValidationState.Completed;
        }

        public void SetValidationState(ValidationState validationState)
        {
            Motor?.SetValidateMotorValidationState(validationState);
        }

        public void SetValidationResult(ValidateAlienMotorResult result)
        {
            // A non-null result overwrites the motor's alien validation results, while a null
            // result deletes them.
            if (result != null)
            {
                Motor?.SetAlienMotorValidationResults(
                    result.DimensioningStatus, 
                    result.DefaultVpm);
            }
            else Motor?.DeleteAlienMotorValidationResult();
        }

        public void DeleteValidationResult()
        {
            Motor?.DeleteAlienMotorValidationResult();
        }

        /// <summary>
        /// Intentionally empty: the validation state stored on the motor is left untouched.
        /// </summary>
        public void DeleteValidationState()
        {
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the first notification container whose ObjectId equals the axis id is examined.
            // Motor-only notifications yield null here, skip axis handling, and still raise
            // InputChanged.
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
            
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null) return;

            // Only 20013 triggers re-registration. The other axis ids lead only to the
            // InputChanged event.
            if (occurredNotifications.GetNotificationIds().Contains(20013))
            {
                OnMotorCreatedOrRemoved();
            }
        }

        private void RegisterRelevantEvents()
        {
            // Everything is removed first so repeated calls never stack registrations. If the axis
            // is no longer relevant, it stays unregistered and Motor ends up null.
            UnRegisterRelevantEvents();

            if (!IsMotorRelevant()) return;

            RegisterEventsOnAxis();
            RegisterEventsOnMotor(Axis.GetAlienMotor());
        }

        private void UnRegisterRelevantEvents()
        {
            UnRegisterEventsOnAxis();
            UnRegisterEventsOnMotor();
        }

        protected virtual void RegisterEventsOnAxis()
        {
            // Unregistering before registering keeps a single registration for the axis ids on the
            // observer.
            UnRegisterEventsOnAxis();

            if (Axis == null) return;

            ChangeObserver?.Register(this, Axis.Id, _axisNotifications);
        }

        protected virtual void UnRegisterEventsOnAxis()
        {
            if (Axis == null) return;

            ChangeObserver?.UnRegister(this, Axis.Id, _axisNotifications);
        }

        private void RegisterEventsOnMotor(IAlienMotor newMotor)
        {
            // The previous motor is dropped first. When newMotor is null, Motor therefore stays
            // null rather than keeping a removed motor.
            UnRegisterEventsOnMotor();

            if (newMotor == null) return;

            Motor = newMotor;
            
            ChangeObserver?.Register(this, Motor.Id, new HashSet<Int32> { 31000 });
        }

        private void UnRegisterEventsOnMotor()
        {
            // A null Motor means nothing is registered, so there is nothing to remove.
            if (Motor == null) return;

            ChangeObserver?.UnRegister(this, Motor.Id);
            // Cleared after unregistering, so later results and states are no longer written to
            // the removed motor.
            Motor = null;
        }

        /// <summary>
        /// Runs on 20013; re-evaluates relevance and picks up the axis's current alien motor, or
        /// none.
        /// </summary>
        private void OnMotorCreatedOrRemoved()
        {
            RegisterRelevantEvents();
        }

        /// <summary>
        /// Inside an explicit interface implementation the simple name GetType binds to
        /// object.GetType, so this returns the runtime type without recursing.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// Creates one alien-motor validation state machine per axis, all sharing the injected service.
    /// </summary>
    public class ValidateAlienMotorBroker : BrokerBaseNewGeneration, IValidateAlienMotorBroker
    {
        private readonly IServiceBase<AlienMotorDetailsAndValidateInput, ValidateAlienMotorResult> _validationService;
        private readonly IChangeObserver _changeObserver;
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly ISizerLogging _logging;

        public ISizerGlobalization Globalization { get; set; }

        public ValidateAlienMotorBroker(
            IServiceBase<AlienMotorDetailsAndValidateInput, ValidateAlienMotorResult> validationService,
            IProject project,
            ISizerObserver changeObserver,
            IConverterDataProviderFactory converterDataProviderFactory,
            ISizerLogging logging,
            ISizerGlobalization globalization) :
            base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _changeObserver = changeObserver;
            _converterDataProviderFactory = converterDataProviderFactory;
            _logging = logging;
            Globalization = globalization;
        }

        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            // A new strategy is built per call, so each axis keeps its own Motor and
            // registrations.
            var brokerStrategy = new ValidateAlienMotorBrokerStrategy(axis, 
                _changeObserver, _converterDataProviderFactory, Globalization, _logging);

            return
                    new BrokerStateMachine<IServiceBase<AlienMotorDetailsAndValidateInput, ValidateAlienMotorResult>,
                        AlienMotorDetailsAndValidateInput, ValidateAlienMotorResult>(
                        _validationService, brokerStrategy, _logging?.GetLogger("Broker"));
        }
    }
}
