/*
 * Merges two configuration strategies, one for the gearbox adapter and one for the motor, into one
 * State and two observable configuration results. Initialize subscribes to both strategies and
 * their state machines and registers with the change observer for the axis and the current motor.
 * Every notification reruns the gearbox-adapter strategy. In this class, the motor strategy runs
 * only after the adapter strategy reports success, with a force-recalculation flag taken from the
 * adapter configuration's IsDriveTrain consequence. Deinitialize undoes every subscription and
 * registration that Initialize made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor {
    public class AdapterGearedGetConfigurationController : IController, IChangeNotifiable{
        private readonly IAxis _axis;
        private IMotor? _motor;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Started by every relevant input change and every notification.
        /// </summary>
        private readonly AdapterGearBoxGetConfigurationControllerStrategy _adapterGearedGetConfigurationControllerStrategy;
        /// <summary>
        /// Started only from the adapter strategy's success handler.
        /// </summary>
        private readonly AdapterGearBoxGetConfigurationControllerStrategy _motorGetConfigurationControllerStrategy;
        private IConfiguration? _gearBoxAdapterConfiguration;
        private IConfiguration? _motorConfiguration;
        /// <summary>
        /// Combined state: the adapter strategy supplies its non-success states and the motor
        /// strategy supplies its non-failed states.
        /// </summary>
        private SearchServiceState _state;

        public event EventHandler? StateChanged;

        public event EventHandler? MotorConfigurationResultChanged;

        public event EventHandler? GearBoxAdapterConfigurationResultChanged;

        /// <summary>
        /// Both state machines are only initialized and deinitialized alongside this controller.
        /// </summary>
        private ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult> GearboxAdapterControllerStateMachine { get; }
        private ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult> MotorControllerStateMachine { get; }
       

        /// <summary>
        /// Raises StateChanged only when the value actually differs, so assigning the same state
        /// twice fires once.
        /// </summary>
        public SearchServiceState State {
            get { return _state; }
            set {
                if (value != _state) {
                    _state = value;
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// The interface-typed comparison is by reference, so the event fires only when a different
        /// object, or null, is assigned.
        /// </summary>
        public IConfiguration? GearBoxAdapterConfigurationResult {
            get => _gearBoxAdapterConfiguration;
            set {
                if (_gearBoxAdapterConfiguration != value) {
                    _gearBoxAdapterConfiguration = value;
                    GearBoxAdapterConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public IConfiguration? MotorConfigurationResult {
            get => _motorConfiguration;
            set {
                if (_motorConfiguration != value) {
                    _motorConfiguration = value;
                    MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }



        /// <summary>
        /// Notification ids observed on the current motor. Any of them only leads, through Notify,
        /// to rerunning the adapter strategy.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new HashSet<int> {
            30002,
            30000,
            30004
        };

        /// <summary>
        /// Axis notification ids. Only 20001 gets extra handling, re-registering for the motor;
        /// both ids rerun the adapter strategy.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int> {
            20001,
            20114
        };

        public AdapterGearedGetConfigurationController(IAxis axis, IChangeObserver changeObserver, 
            AdapterGearBoxGetConfigurationControllerStrategy gearBoxAdapterGetConfigurationControllerStrategy, AdapterGearBoxGetConfigurationControllerStrategy motorGetConfigurationControllerStrategy, 
            ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult> gearboxAdapterControllerStateMachine, ControllerStateMachine<IServiceBase<GetConfigurationInput, GetConfigurationResult>, GetConfigurationInput, GetConfigurationResult> motorControllerStateMachine) {
            _axis = axis;
            _changeObserver = changeObserver;
            _adapterGearedGetConfigurationControllerStrategy = gearBoxAdapterGetConfigurationControllerStrategy;
            _motorGetConfigurationControllerStrategy = motorGetConfigurationControllerStrategy;
            GearboxAdapterControllerStateMachine = gearboxAdapterControllerStateMachine;
            MotorControllerStateMachine = motorControllerStateMachine;
        }

        /// <summary>
        /// The strategy handlers are attached before RegisterForEvents starts the first adapter
        /// run, so the state and result of that run reach this controller.
        /// </summary>
        public void Initialize() {
            _adapterGearedGetConfigurationControllerStrategy.ResultChanged += GearBoxAdapterGetConfigurationControllerStrategyResultChanged;
            _adapterGearedGetConfigurationControllerStrategy.StateChanged += GearBoxAdapterGetConfigurationControllerStrategyStateChanged;

            _motorGetConfigurationControllerStrategy.ResultChanged += MotorGetConfigurationControllerStrategyResultChanged;
            _motorGetConfigurationControllerStrategy.StateChanged += MotorGetConfigurationControllerStrategyStateChanged;

            GearboxAdapterControllerStateMachine.Initialize();
            MotorControllerStateMachine.Initialize();

            RegisterForEvents();
        }

        /// <summary>
        /// Detaches in the same order as Initialize. UnregisterFromEvents clears the axis and motor
        /// registrations together.
        /// </summary>
        public void Deinitialize() {
            _adapterGearedGetConfigurationControllerStrategy.ResultChanged -= GearBoxAdapterGetConfigurationControllerStrategyResultChanged;
            _adapterGearedGetConfigurationControllerStrategy.StateChanged -= GearBoxAdapterGetConfigurationControllerStrategyStateChanged;

            _motorGetConfigurationControllerStrategy.ResultChanged -= MotorGetConfigurationControllerStrategyResultChanged;
            _motorGetConfigurationControllerStrategy.StateChanged -= MotorGetConfigurationControllerStrategyStateChanged;

            GearboxAdapterControllerStateMachine.Deinitialize();
            MotorControllerStateMachine.Deinitialize();

            UnregisterFromEvents();
        }

        /// <summary>
        /// Registers for the axis, then for its current motor if one exists, then immediately
        /// starts an adapter run so results exist without waiting for a notification.
        /// </summary>
        public void RegisterForEvents() {
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            RegisterForMotorEvents(_axis.GetMotor());
            OnRelevantInputChanged(this, EventArgs.Empty);
        }

        public void UnregisterFromEvents() {
            _changeObserver.UnRegisterAll(this);
        }

        private void OnMotorCreatedOrRemoved() {
            RegisterForMotorEvents(_axis.GetMotor());
        }

        /// <summary>
        /// The previous motor registration is dropped first, so at most one motor is observed. A
        /// null motor leaves none observed.
        /// </summary>
        private void RegisterForMotorEvents(IMotor? motor) {
            UnRegisterFromMotorEvents();
            if (motor == null)
                return;
            _motor = motor;
            _changeObserver?.Register(this, _motor.Id, _motorNotifications);
        }

        private void UnRegisterFromMotorEvents() {
            if (_motor == null)
                return;
            _changeObserver?.UnRegister(this, _motor.Id);
            _motor = null;
        }
        /// <summary>
        /// Axis changes are handled first, so a motor re-registration takes effect before the
        /// adapter strategy reruns. The rerun happens for any notification set, even one without an
        /// axis entry.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications) {
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _axis.Id));
            _adapterGearedGetConfigurationControllerStrategy.OnRelevantInputChanged(this, EventArgs.Empty, true);
        }


        private void HandleAxisChanges(OccurredNotifications? occurredNotifications) {
            if (occurredNotifications == null)
                return;
            // Only id 20001 re-registers the motor observation; other axis ids pass through to the
            // rerun in Notify.
            if (occurredNotifications.GetNotificationIds().Contains(20001)) {
                OnMotorCreatedOrRemoved();
            }
        }

        private void GearBoxAdapterGetConfigurationControllerStrategyStateChanged(object? sender, EventArgs e) {
            if (_adapterGearedGetConfigurationControllerStrategy == null)
                return;
            // Non-success states such as running or failed are copied directly. Success is not
            // copied here, because the chain still has the motor step to run.
            if (_adapterGearedGetConfigurationControllerStrategy.State != SearchServiceState.ServiceSucceeded) {
                State = _adapterGearedGetConfigurationControllerStrategy.State;
            }
            if (_adapterGearedGetConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded) {
                // The flag is read from the adapter result's configuration consequence, where a
                // missing result or configuration is passed on as null.
                var forceRecalculation = CommonConfigurationConsequenceFunctions.GetBoolLimit(_adapterGearedGetConfigurationControllerStrategy.Result?.Configuration?.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);
                _motorGetConfigurationControllerStrategy.OnRelevantInputChanged(this, EventArgs.Empty, false, forceRecalculation);
            }
        }

        private void GearBoxAdapterGetConfigurationControllerStrategyResultChanged(object? sender, EventArgs e) {
            // A null result is ignored, so the last configuration stays visible.
            if (_adapterGearedGetConfigurationControllerStrategy?.Result == null)
                return;
            GearBoxAdapterConfigurationResult = _adapterGearedGetConfigurationControllerStrategy.Result.Configuration;
        }

        private void MotorGetConfigurationControllerStrategyStateChanged(object? sender, EventArgs e) {
            if (_motorGetConfigurationControllerStrategy == null)
                return;
            // A motor failure is not copied to State, while every other motor state is. That
            // includes ServiceSucceeded, which is the only place this class sets the combined
            // state to succeeded.
            if (_motorGetConfigurationControllerStrategy.State != SearchServiceState.ServiceFailed) {
                State = _motorGetConfigurationControllerStrategy.State;
            }

        }

        private void MotorGetConfigurationControllerStrategyResultChanged(object? sender, EventArgs e) {
            if (_motorGetConfigurationControllerStrategy?.Result == null)
                return;
            // Assigning through the property raises MotorConfigurationResultChanged only when the
            // configuration object differs.
            MotorConfigurationResult = _motorGetConfigurationControllerStrategy.Result?.Configuration;
        }

        /// <summary>
        /// Called by RegisterForEvents to start the chain with the adapter strategy.
        /// </summary>
        private void OnRelevantInputChanged(object? sender, EventArgs e) {
            _adapterGearedGetConfigurationControllerStrategy.OnRelevantInputChanged(this, EventArgs.Empty, true);
        }

        /// <summary>
        /// The explicit interface implementation returns the runtime type of this controller.
        /// </summary>
        Type IChangeNotifiable.GetType() {
            return GetType();
        }
    }
}
