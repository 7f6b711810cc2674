/*
 * Turns the option and value changed on an adapter geared motor's gearbox into a
 * ChangeConfigurationInput for a configuration-change service. StartCalc stores the pair and
 * raises InputChanged, and GetStateOfInputs tells whether a usable input exists. The service's
 * state and result come back through SetSearchServiceState and SetSearchServiceResult, each
 * raising its event. RegisterForEvents registers for the axis's MotorCreated notification and
 * caches the current motor. Notify re-reads the motor when that notification arrives, and
 * UnregisterFromEvents clears the cache and unregisters from the axis.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearboxChangeConfigurationControllerStrategy : Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly CultureInfo _culture;
        /// <summary>
        /// Cached motor, set only through RegisterForMotorEvents and cleared on unregistering.
        /// While it is null, GetInputData builds order numbers from null values and
        /// GetStateOfInputs reports NotValid.
        /// </summary>
        private IMotor? _motor;
        private ChangeConfigurationResult? _result;
        private SearchServiceState _state;
        internal IOption? Option;
        internal IOptionValue? OptionValue;
        private readonly IChangeObserver _changeObserver;

        public event EventHandler? StateChanged;
        public event EventHandler? ResultChanged;
        public event EventHandler? InputChanged;

        public ChangeConfigurationResult? Result
        {
            get => _result;
            protected set
            {
                _result = value;
                // Raised on every assignment, even of the same result. It carries the Option
                // stored at that moment so listeners know which option was affected.
                ResultChanged?.Invoke(this, new AffectedOptionEventArgs(Option));
            }
        }

        public SearchServiceState State
        {
            get => _state;
            set
            {
                _state = value;
                // Raised on every assignment, without the equality check the list controller uses
                // for its own states.
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Notifications that are to be listened to for each adapter geared motor object
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.MotorCreated 
        };

        public AdapterGearboxChangeConfigurationControllerStrategy(IAxis axis, IChangeObserver? changeObserver,
                               CultureInfo culture)
        {
            _axis = axis;
            // The observer must be non-null before RegisterForEvents or UnregisterFromEvents is
            // called.
            _changeObserver = changeObserver!;
            _culture = culture;
        }

        public virtual void RegisterForEvents()
        {
            // register axis/motor events
            _changeObserver.Register(this, _axis.Id, _axisNotifications);

            var motor = _axis.GetMotor();
            // If the axis has no motor yet, only the axis registration remains. The motor is
            // picked up when MotorCreated arrives.
            if (motor == null)
            {
                return;
            }
            
            // register motor/gearbox events
            RegisterForMotorEvents(motor);
        }

        public virtual void UnregisterFromEvents()
        {
            // unregister axis/motor events
            UnRegisterFromMotorEvents();
            if (_axis != null!)
            {
                _changeObserver.UnRegister(this, _axis.Id);
            }
        }

        /// <summary>
        /// If still not created, register to DTO created
        /// </summary>
        private void OnMotorCreatedOrRemoved()
        {
            // Passes the axis's current motor. If it is null, the cache stays cleared.
            RegisterForMotorEvents(_axis.GetMotor()!);
        }

        /// <summary>
        /// Register for the motor device ID changed event
        /// </summary>
        private void RegisterForMotorEvents(IMotor motor)
        {
            /*
             * Unregister first, in case this was called before to ensure there are no
             * references to older calls.
             */
            UnRegisterFromMotorEvents();
            // The cache is cleared first, so a null motor leaves _motor null rather than keeping
            // an older motor.
            if (motor != null)
            {
                _motor = motor;
            }
        }

        /// <summary>
        /// Unregister the events
        /// </summary>
        private void UnRegisterFromMotorEvents()
        {
            _motor = null;
        }

        public ChangeConfigurationInput GetInputData()
        {
            var orderNumbers = _motor?.GetGearBoxOrderNumbers();
            var baseTypeOrderNumber = _motor?.RestoreGearboxOrderNoRawFromDb();
            // Combines the primary and secondary gearbox order numbers with the raw base type
            // number restored from the database.
            IOrderNumbers orderNumber = new OrderNumbers(orderNumbers?.PrimaryOrderNumber, orderNumbers?.SecondaryOrderNumbers, baseTypeOrderNumber);

            var configContext = _axis.GetGearboxConfigContextParameters4AdapterGearedMotor();
            return new ChangeConfigurationInput(new ConfigContext(configContext), orderNumber, _culture, Option, OptionValue);
        }

        public ValidationState GetStateOfInputs()
        {
            // Checkbox options need no value. A checkbox option with a null OptionValue is Valid,
            // while any other render type with a null value is NotValid.
            if (_motor == null || Option == null || (Option.RenderType != RenderTypes.Checkbox && OptionValue == null))
            {
                return ValidationState.NotValid;
            }

            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        /// <summary>
        /// Progress reports are ignored.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        public virtual void SetSearchServiceResult(ChangeConfigurationResult result)
        {
            Result = result;
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container for this axis's Id is handled. FirstOrDefault yields null when
            // none matches, and HandleAxisChanges then returns.
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _axis.Id));
        }

        /// <summary>
        /// Notify these target groups with the respective specified notification ids when these occur
        /// </summary>
        private void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null!)
            {
                return;
            }
            
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorCreated))
            {
                OnMotorCreatedOrRemoved();
            }
        }

        public void StartCalc(params object[] args)
        {
            // args[0] must be an IOption and args[1] an IOptionValue. Otherwise the casts throw,
            // and fewer than two arguments throws IndexOutOfRangeException.
            StartCalc((IOption)args[0], (IOptionValue)args[1]);
        }

        public void StartCalc(IOption affectedOption, IOptionValue changedOption)
        {
            // Only stores the input and raises InputChanged. Listeners of that event start the
            // actual calculation.
            this.Option = affectedOption;
            this.OptionValue = changedOption;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
        
        Type IChangeNotifiable.GetType()
        {
            // Returns the runtime type through object.GetType.
            return GetType();
        }
    }
}
