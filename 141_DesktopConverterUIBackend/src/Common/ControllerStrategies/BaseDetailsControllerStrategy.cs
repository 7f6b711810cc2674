/*
 * Tracks a converter details search for one axis. It keeps the search state and result, raising
 * StateChanged and ResultChanged when the search service reports them, and raises InputChanged
 * whenever a registered change notification arrives. RegisterForEvents subscribes this object with
 * the change observer for axis, motor and converter notification ids. It also subscribes to option
 * notifications from the converters of the other gantry axis and the other main/sub axis.
 * UnregisterFromEvents drops every subscription at once. Subclasses supply the converter to watch
 * and the input data, and can add registrations through RegisterForAnyEvents.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.Common.ControllerStrategies
{
    public abstract class BaseDetailsControllerStrategy<TInput, TResult> : ControllerWithMotorNotificationBase, IControllerStrategy<TInput, TResult>, IChangeNotifiable
        where TInput : ConverterInputBase<TInput>
        where TResult : ConverterDetailsResult<TResult>
    {
        /// <summary>
        /// Set only when RegisterForConverterEvents receives a non-null converter, so it stays null
        /// until RegisterForEvents has run and GetConverter returned one.
        /// </summary>
        protected IReadOnlyBaseConverter? Converter { get; set; }
        private SearchServiceState _state;
        public SearchServiceState State
        {
            get => _state;
            // Raises StateChanged on every assignment, even when the value is unchanged, carrying
            // the new state in the event args.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, new ControllerStrategyEventArgs(_state));
            }
        }

        private TResult? _result;

        public TResult? Result
        {
            get => _result;
            // Raises ResultChanged on every assignment, including null or the same instance.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Returns a fresh set on every access, so an override can add or drop ids without touching
        /// the base set.
        /// </summary>
        protected virtual HashSet<int> ConverterNotifications => new()
        {
            40003,
            40006,
            40040, // Damit weitere Parameter, die nach der Identifikation befüllt sind, gesetzt sind.
        };

        protected override HashSet<int> MotorNotifications => new()
        {
            30008,
            30005,
            31001
        };

        private readonly HashSet<int> _axisNotifications =
        [
            20113,
            20116,
            20014,
            20016,
            60603,
            60605,
        ];

        /// <summary>
        /// Registered on this strategy's own converter only when ConsiderOptions is true, and
        /// always on the other gantry and main/sub converters when they exist.
        /// </summary>
        private readonly HashSet<int> _notificationsWithOptions =
        [
            40005
        ];

        /// <summary>
        /// Read only inside RegisterForConverterEvents, so a subclass must set it before
        /// RegisterForEvents is called for it to take effect.
        /// </summary>
        protected bool ConsiderOptions { get; set; } = true;


        /// <summary>
        /// A missing axis or a blank motor id both yield InputMissing, because the null-conditional
        /// makes the id null. Past this check ReadOnlyAxis is therefore non-null.
        /// </summary>
        public virtual ValidationState GetStateOfInputs()
        {
            if (string.IsNullOrWhiteSpace(ReadOnlyAxis?.GetMotorId()))
            {
                return ValidationState.InputMissing;
            }

            return ReadOnlyAxis.GetValidateMotorValidationState();
        }



        public abstract TInput GetInputData();

        protected BaseDetailsControllerStrategy(IChangeObserver changeObserver, IReadOnlyAxis axis) : base(changeObserver, axis)
        {
        }

        /// <summary>
        /// Without an axis all axis-bound registrations are skipped, but converter registration and
        /// RegisterForAnyEvents still run.
        /// </summary>
        public void RegisterForEvents()
        {
            if (ReadOnlyAxis is not null)
            {

                ChangeObserver.Register(this, ReadOnlyAxis.Id, _axisNotifications);

                ChangeObserver.Register(this, ReadOnlyAxis.Id, MotorCreatedOrRemovedNotifications);
                // The creation/removal ids registered above reach HandleMotorCreationOrRemoval in
                // Notify, alongside the notifications of the axis's current motor.
                RegisterMotorNotifications(this, ReadOnlyAxis.GetMotorId());

                var otherAxisConverter = ReadOnlyAxis.GetOtherGantryAxis()?.GetConverter();
                if (otherAxisConverter is not null)
                {
                    ChangeObserver.Register(this, otherAxisConverter.Id, _notificationsWithOptions);
                }

                var otherMainConverter = ReadOnlyAxis.GetOtherMainSubAxis()?.GetConverter();
                if (otherMainConverter is not null)
                {
                    ChangeObserver.Register(this, otherMainConverter.Id, _notificationsWithOptions);
                }
            }

            RegisterForConverterEvents(GetConverter());
            RegisterForAnyEvents();
        }
        public void UnregisterFromEvents()
        {
            ChangeObserver.UnRegisterAll(this);
        }

        protected virtual void RegisterForAnyEvents()
        {
        }

        protected virtual void RegisterForConverterEvents(IReadOnlyBaseConverter? readOnlyConverter)
        {
            if (readOnlyConverter is null)
            {
                return;
            }
            Converter = readOnlyConverter;
            ChangeObserver.Register(this, readOnlyConverter.Id, ConverterNotifications);
            if (ConsiderOptions)
            {
                ChangeObserver.Register(this, readOnlyConverter.Id, _notificationsWithOptions);
            }
        }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(TResult result)
        {
            Result = result;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        protected void OnRelevantInputChanged(object? sender, EventArgs e)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler? ResultChanged;

        public event EventHandler? InputChanged;

        /// <summary>
        /// Every batch, whatever its ids, goes first to the motor creation/removal handling and is
        /// then raised as InputChanged. That event carries no detail about which ids occurred.
        /// </summary>
        public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleMotorCreationOrRemoval(this, notifications);
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public delegate void ControllerStrategyStateEventHandler(object sender, ControllerStrategyEventArgs e);

        public event ControllerStrategyStateEventHandler? StateChanged;
        protected abstract IReadOnlyBaseConverter? GetConverter();

        /// <summary>
        /// Explicit implementation, so IChangeNotifiable callers get the runtime type, i.e. the
        /// concrete subclass.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
