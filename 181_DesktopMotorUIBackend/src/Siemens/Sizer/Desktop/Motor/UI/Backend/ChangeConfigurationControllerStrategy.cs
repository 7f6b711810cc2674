/*
 * Tracks the motor of one axis, turns a user's option change into input for a configuration-change
 * search service, and saves the returned configuration on that motor. RaiseSelectionChanged stores
 * the changed option and value and raises InputChanged. The caller then checks GetStateOfInputs,
 * builds the request with GetInputData, and reports progress back through SetSearchServiceState
 * and SetSearchServiceResult. RegisterForEvents has to run first: it subscribes to the axis's
 * motor created and removed notifications and caches the current motor. Notify re-reads the motor
 * whenever one of those notifications arrives. While no motor is cached, the inputs report as
 * missing and no configuration is saved.
 */
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Controller strategy for changing the configuration of a motor
    /// </summary>
    public class ChangeConfigurationControllerStrategy : IChangeConfigurationControllerStrategy, IChangeNotifiable
    {
        #region Fields

        private readonly IAxis _axis;
        private readonly CultureInfo _culture;
        /// <summary>
        /// Cached motor of the axis. It is null before RegisterForEvents, after
        /// UnregisterFromEvents, and while the axis has no motor. GetInputData, GetStateOfInputs
        /// and SetSearchServiceResult all read it.
        /// </summary>
        private IMotor _motor;
        private ChangeConfigurationResult _result;
        private SearchServiceState _state;
        /// <summary>
        ///     Gets or sets the option which was changed.
        /// </summary>
        internal IOption Option;

        /// <summary>
        ///     Gets or sets the option value which was changed.
        /// </summary>
        internal IOptionValue OptionValue;
        private readonly IChangeObserver _changeObserver;

        #endregion

        #region Properties

        /// <summary>
        ///     Get or set the search service result
        /// </summary>
        public ChangeConfigurationResult Result
        {
            get => _result;
            protected set
            {
                _result = value;
                // The event args carry whatever Option holds when the result is assigned. If
                // RaiseSelectionChanged ran after the request was built, that can be a different
                // option than the one the result was computed for.
                ResultChanged?.Invoke(this, new AffectedOptionEventArgs(Option));
            }
        }

        /// <summary>
        ///     Get or set the search service state
        /// </summary>
        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        /// <summary>
        ///     The state of search service was changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        ///     Event get raised if search result is ready.
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        ///     The inputs changed
        /// </summary>
        public event EventHandler InputChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeConfigurationControllerStrategy"/> class.
        /// </summary>
        public ChangeConfigurationControllerStrategy(IAxis axis, IChangeObserver changeObserver, CultureInfo culture)
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _culture = culture;
        }

        #endregion
        
        /// <summary>
        /// Only these two axis notifications are subscribed. Both lead HandleAxisChanges to re-read
        /// the axis's motor.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int>()
        {
            (int)AxisNotifications.MotorCreated,
            (int)AxisNotifications.MotorRemoved
        };

        #region Features

        public virtual void RegisterForEvents()
        {
            // The axis subscription is made before the motor is cached, so a motor change reported
            // right after registration still reaches Notify.
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            RegisterForMotorEvents(_axis.GetMotor());
        }

        public virtual void UnregisterFromEvents()
        {
            // The motor reference is cleared before the axis null check, so it is dropped even
            // when there is no axis to unregister from.
            UnRegisterFromMotorEvents();
            if (_axis == null) return;
            _changeObserver.UnRegister(this, _axis.Id);
        }

        private void OnMotorCreatedOrRemoved()
        {            
            RegisterForMotorEvents(_axis.GetMotor());
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // The previous motor is cleared first. After a motor is removed, _motor therefore ends
            // up null rather than still pointing at the old motor.
            UnRegisterFromMotorEvents();
            if (motor == null) return;
            _motor = motor;
        }

        private void UnRegisterFromMotorEvents()
        {
            _motor = null;
        }

        /// <summary>
        ///     Returns input data for search service and the Result is <see cref="ChangeConfigurationInput"/>.
        /// </summary>
        /// <returns>Input for <see cref="ChangeConfigurationInput"/></returns>
        public ChangeConfigurationInput GetInputData()
        {
            // Prefers the order numbers of the motor's current configuration. When there is none,
            // or no motor, it falls back to the selected base type order number, passed as both
            // the first and third argument with null between. If that is also blank, orderNumbers
            // stays null and goes into the input as null.
            var orderNumbers = _motor?.GetOrderNumbersForConfiguration();

            if (orderNumbers == null)
            {
                var selectedBaseTypeOrderNumber = _motor?.GetSelectedBaseTypeOrderNumber();
                if (!string.IsNullOrWhiteSpace(selectedBaseTypeOrderNumber))
                {
                    orderNumbers = new Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumbers(selectedBaseTypeOrderNumber, null, selectedBaseTypeOrderNumber);
                }
            }
            // The config context is built from the axis parameters. Option and OptionValue are the
            // last values stored by RaiseSelectionChanged.
            var serviceInput = new ChangeConfigurationInput(
                new Siemens.Sizer.ConfigurationEngineInterface.Implementation.ConfigContext(_axis.GetMotorConfigContextParameters()),
                orderNumbers,
                _culture,
                Option,
                OptionValue
                );


            return serviceInput;
        }

        public ValidationState GetStateOfInputs()
        {
            // A cached motor and an option are always required. Only checkbox options may come
            // without a value; for example, a dropdown option with a null OptionValue yields
            // InputMissing.
            if (_motor == null
                || Option == null
                || (Option.RenderType != RenderTypes.Checkbox && OptionValue == null)
                )
            {
                return ValidationState.InputMissing;
            }
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state) => State = state;

        public void SetSearchServiceProgress(int progress)
        {
            // no progress
        }

        public virtual void SetSearchServiceResult(ChangeConfigurationResult result)
        {
            // The result is published first, raising ResultChanged, even when it is null.
            Result = result;
            if (_motor != null && result != null)
            {
                // Saving happens only when both a motor and a result exist. It uses the motor
                // count from the axis's load distribution settings, with an empty string as the
                // second argument.
                var numberOfMotors = _axis.GetLoadDistributionSettings().GetNumberOfMotors();
                _motor.SaveChangedConfiguration(result.Configuration, String.Empty, numberOfMotors);
            }
        }

        #endregion

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container whose ObjectId matches this axis is passed on. If none matches,
            // null is passed and HandleAxisChanges returns at once.
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == _axis.Id));
        }

        private void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null) return;
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorCreated) ||
                occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorRemoved))
            {
                OnMotorCreatedOrRemoved();
            }
        }

        public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
        {
            // These values feed GetInputData and GetStateOfInputs. InputChanged then lets the
            // caller re-validate and request the service again.
            Option = affectedOption;
            OptionValue = changedOption;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The explicit interface member simply returns the runtime type of this instance.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
