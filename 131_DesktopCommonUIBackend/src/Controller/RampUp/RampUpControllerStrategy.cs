/*
 * Tracks an axis and its current motor and converter through a change observer, and turns their
 * state into input for the ramp-up calculation. RegisterForEvents subscribes to axis and ramp-up
 * adapter notifications, plus motor and converter notifications when those exist. Notify
 * re-subscribes when axis notifications signal a motor or converter change, then raises
 * InputChanged. GetInputData picks a calculator from the motor or converter input data given
 * through the setters, with motor data checked first. Service state and result come back through
 * the Set methods, and only a state change raises ResultChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.RampUp
{
    public class RampUpControllerStrategy : IRampUpControllerStrategy
    {
        public event EventHandler? InputChanged;
        public event EventHandler? ResultChanged;

        public SearchServiceState ServiceState { get; private set; }
        public CalculateRampUpResult ServiceResult { get; private set; }
        public int Progress { get; }

        private IReadOnlyAxis ReadOnlyAxis { get; }
        /// <summary>
        /// Motor currently subscribed to, or null when none; kept so its Id can be unregistered
        /// when the axis's motor changes.
        /// </summary>
        private IReadOnlyMotor? ReadOnlyMotor;
        private IReadOnlyConverter? ReadOnlyConverter;
        private IReadOnlyRampUpAdapter ReadOnlyRampUpAdapter { get; }

        /// <summary>
        /// Both stay null until their setters run; GetInputData treats null like data that asks for
        /// the persisted component.
        /// </summary>
        private RampUpMotorInputData? _motorInputData;
        private RampUpConverterInputData? _converterInputData;

        private IRampUpCalculatorFactory RampUpCalculatorFactory { get; }

        private IChangeObserver ChangeObserver { get; }

        /// <summary>
        /// Ids registered against each motor's Id; the enum values are cast to int so one observer
        /// API serves every component kind.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new()
        {
            (int)MotorInputChangeRequestsId.MotorSelectionChangeRequest,
            (int)MotorInputChangeRequestsId.MotorOutputChanged
        };

        /// <summary>
        /// Mixes axis input and output operation ids in one int set; any of them reaching Notify
        /// raises InputChanged, though only some also trigger re-subscription.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisInputChangeOperationsId.MotorCreated,
            (int)AxisInputChangeOperationsId.MotorRemoved,
            (int)AxisInputChangeOperationsId.ConverterCreated,
            (int)AxisInputChangeOperationsId.ConverterRemoved,
            (int)AxisInputChangeOperationsId.SizingChanged,
            (int)AxisInputChangeOperationsId.TransmissionChanged,
            (int)AxisInputChangeOperationsId.RampUpChanged,
            (int)AxisInputChangeOperationsId.StopEventsChanged,
            (int)AxisOutputChangeOperationsId.Updated
        };

        private readonly HashSet<int> _rampUpNotifications = new()
        {
            (int)RampUpInputChangeRequestsId.RampUpSelectionsChangeRequest,
        };

        private readonly HashSet<int> _converterNotifications = new()
        {
            (int)ConverterInputChangeRequestsId.ConverterSelectionChangeRequest,
            (int)ConverterInputChangeRequestsId.ConverterOutputChanged,
        };

        public RampUpControllerStrategy(
            IReadOnlyAxis readOnlyAxis,
            IChangeObserver changeObserver,
            IRampUpCalculatorFactory rampUpCalculatorFactory)
        {
            // Only the axis is null-checked, and it must be, since the adapter lookup below
            // dereferences it.
            ReadOnlyAxis = readOnlyAxis ?? throw new ArgumentNullException(nameof(readOnlyAxis));
            ChangeObserver = changeObserver;
            RampUpCalculatorFactory = rampUpCalculatorFactory;
            ReadOnlyRampUpAdapter = readOnlyAxis.GetReadOnlyRampUpAdapter();
            _motorInputData = null!;
            _converterInputData = null!;
        }

        private void NotifyInputChanged() => InputChanged?.Invoke(this, EventArgs.Empty);

        public void RegisterForEvents()
        {
            // Axis and adapter registrations come first; motor and converter subscriptions are
            // optional because the axis may not have them yet.
            ChangeObserver.Register(this, ReadOnlyAxis.Id, _axisNotifications);
            ChangeObserver.Register(this, ReadOnlyRampUpAdapter.Id, _rampUpNotifications);

            var motor = ReadOnlyAxis.GetMotor();
            if (motor is not null)
            {
                RegisterForMotorEvents(motor);
            }

            var converter = ReadOnlyAxis.GetConverter();
            if (converter is not null)
            {
                RegisterForConverterEvents(converter);
            }
        }

        /// <summary>
        /// Hands removal of every registration held by this instance to the observer in one call.
        /// </summary>
        public void UnregisterFromEvents() => ChangeObserver.UnRegisterAll(this);

        private void OnMotorCreatedOrRemoved()
        {
            RegisterForMotorEvents(ReadOnlyAxis.GetMotor());
        }

        /// <summary>
        /// Also called with a null motor when the axis's motor is removed: the old subscription is
        /// dropped and ReadOnlyMotor stays null, so nothing is registered until a motor appears.
        /// </summary>
        private void RegisterForMotorEvents(IReadOnlyMotor readOnlyMotor)
        {
            // Unregistering first keeps at most one motor subscription, so a replaced motor's old
            // Id stops delivering notifications.
            UnRegisterFromMotorEvents();
            if (readOnlyMotor is null)
            {
                return;
            }
            ReadOnlyMotor = readOnlyMotor;
            ChangeObserver?.Register(this, ReadOnlyMotor.Id, _motorNotifications);
        }

        private void UnRegisterFromMotorEvents()
        {
            if (ReadOnlyMotor is null) return;
            ChangeObserver?.UnRegister(this, ReadOnlyMotor.Id);
            ReadOnlyMotor = null;
        }

        private void OnConverterCreatedOrRemoved()
        {
            RegisterForConverterEvents(ReadOnlyAxis.GetConverter());
        }

        private void RegisterForConverterEvents(IReadOnlyConverter? readOnlyConverter)
        {
            UnRegisterFromConverterEvents();
            if (readOnlyConverter is null)
            {
                return;
            }
            ReadOnlyConverter = readOnlyConverter;
            ChangeObserver.Register(this, ReadOnlyConverter.Id, _converterNotifications);
        }

        private void UnRegisterFromConverterEvents()
        {
            if (ReadOnlyConverter is null) return;
            ChangeObserver.UnRegister(this, ReadOnlyConverter.Id);
            ReadOnlyConverter = null;
        }

        /// <summary>
        /// Precedence: motor data not using persistence wins, then converter data not using
        /// persistence, else a calculator built from the axis alone. Example: motor data with
        /// UseMotorFromPersistence true and converter data with UseConverterFromPersistence false
        /// goes to the converter branch.
        /// </summary>
        public CalculateRampUpInput GetInputData()
        {
            if (_motorInputData is not null && !_motorInputData.UseMotorFromPersistence)
            {
                return new CalculateRampUpInput(RampUpCalculatorFactory.CreateForCurrentMotor(ReadOnlyAxis, _motorInputData));
            }

            if (_converterInputData is not null && !_converterInputData.UseConverterFromPersistence)
            {
                return new CalculateRampUpInput(RampUpCalculatorFactory.CreateForCurrentConverter(ReadOnlyAxis, _converterInputData));
            }

            return new CalculateRampUpInput(RampUpCalculatorFactory.Create(ReadOnlyAxis));
        }

        /// <summary>
        /// Inputs are always reported as Done, so validation never holds back a calculation.
        /// </summary>
        public ValidationState GetStateOfInputs() => ValidationState.Done;
        public void SetSearchServiceState(SearchServiceState state)
        {
            ServiceState = state;
            NotifyResultChanged();
        }

        // No need to implement this method, but we can keep it empty.
        public void SetSearchServiceProgress(int progress) { }

        /// <summary>
        /// Stores the result without raising an event; listeners see a new ServiceResult on the
        /// next SetSearchServiceState call.
        /// </summary>
        public void SetSearchServiceResult(CalculateRampUpResult result)
        {
            ServiceResult = result;
        }

        private void NotifyResultChanged()
        {
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises InputChanged so subscribers can fetch new input; the next GetInputData call uses
        /// this data.
        /// </summary>
        public void SetMotorInputData(RampUpMotorInputData motorInputData)
        {
            _motorInputData = motorInputData;
            NotifyInputChanged();
        }

        public void SetConverterInputData(RampUpConverterInputData converterInputData)
        {
            _converterInputData = converterInputData;
            NotifyInputChanged();
        }

        /// <summary>
        /// Only the container whose ObjectId equals the axis Id is handled; motor, converter and
        /// ramp-up notifications skip that step, but every call still raises InputChanged.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == ReadOnlyAxis.Id));

            NotifyInputChanged();
        }

        /// <summary>
        /// Virtual, so derived strategies can change which axis notifications cause
        /// re-subscription; null means no axis change in this batch.
        /// </summary>
        protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
            {
                return;
            }

            // Either id re-reads the axis's motor, covering both a new motor and removal, where
            // the lookup may yield null.
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisInputChangeOperationsId.MotorCreated)
                || occurredNotifications.GetNotificationIds().Contains((int)AxisInputChangeOperationsId.MotorRemoved))
            {
                OnMotorCreatedOrRemoved();
            }

            // Converter re-subscription runs on ConverterCreated, SizingChanged or
            // TransmissionChanged, re-reading whatever converter the axis now holds.
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisInputChangeOperationsId.ConverterCreated)
                || occurredNotifications.GetNotificationIds().Contains((int)AxisInputChangeOperationsId.SizingChanged)
                || occurredNotifications.GetNotificationIds().Contains((int)AxisInputChangeOperationsId.TransmissionChanged))
            {
                OnConverterCreatedOrRemoved();
            }
        }
    }
}
