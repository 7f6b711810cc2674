using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.UI.Backend.Alien
{
    /// <summary>
    /// Controller class for the sum state.
    /// </summary>
    public class SumStateController : ISumStateController, IChangeNotifiable
    {
        protected readonly IReadOnlyAxis Axis;
        protected readonly IChangeObserver ChangeObserver;
        private string MotorDeviceId { get; set; }
        // ReSharper disable once InconsistentNaming
        private SumStateInformations _sumStateInformation;

        /// <summary>
        /// Motor notifications are registered under the motor device ID, not the axis ID, so they
        /// arrive in containers that HandleAxisChanges ignores and only lead to the reset in
        /// Notify.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new() { (int)MotorNotifications.MotorDimensioningStatusChanged };

        /// <summary>
        /// Every notification in this set triggers Notify and so a reset of the sum state. Only
        /// NC4_MotorCreated also re-registers for motor events.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.MotorCreated,
            (int)AxisNotifications.AxisInputPropertyChanged
        };

        /// <summary>
        /// Constructor initializing required services and dependencies.
        /// </summary>
        /// <param name="axis">Axis for which to observe notifications.</param>
        /// <param name="changeObserver">Change observer used for notification registration.</param>
        public SumStateController(IReadOnlyAxis axis,
                                  IChangeObserver? changeObserver)
        {
            Axis = axis;
            ChangeObserver = changeObserver!;
            // ReSharper disable once ConvertToPrimaryConstructor
            _sumStateInformation = new SumStateInformations(false, false, false, ValidationResult.Unknown);
        }

        /// <summary>
        /// Event for notifying if the information has changed.
        ///
        /// </summary>
        public event EventHandler? SumStateInformationChanged;

        /// <summary>
        /// Information for the sum state, i.e. if dimensioning was successful, or correct / warnings / errors.
        ///
        /// </summary>
        public SumStateInformations SumStateInformation
        {
            get => _sumStateInformation;
            private set
            {
                _sumStateInformation = value;
                SumStateInformationChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Device ID of the motor.
        /// </summary>
        public string? DeviceId => Axis?.GetMotorDeviceId();

        /// <summary>
        /// Flag for linear motors.
        /// </summary>
        public bool IsLinearMotor => false;

        /// <summary>
        /// Callback method
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // FirstOrDefault yields null when no container belongs to this axis, for example a
            // batch made only of motor notifications. HandleAxisChanges must tolerate that.
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
            // Runs for every batch, whether or not the axis container was found.
            UpdateCompleteSumStateInformation();
        }

        /// <summary>
        /// Notify these target groups with the respective specified notification ids when these occur
        /// </summary>
        protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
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

        /// <summary>
        /// Resets the sum state information to an undetermined state and notifies listeners.
        /// </summary>
        protected void UpdateCompleteSumStateInformation()
        {
            // Always sets the same undetermined value, and the setter raises
            // SumStateInformationChanged even when nothing differs.
            SumStateInformation = new SumStateInformations(false, false, false, ValidationResult.Unknown);
        }

        /// <summary>
        /// Stop listening to changes
        /// </summary>
        public virtual void Deinitialize()
        {
            UnRegisterFromMotorEvents();
            if (Axis == null!)
                return;
            ChangeObserver.UnRegister(this, Axis.Id);
        }

        /// <summary>
        /// Listen to changes and refresh the sum state information
        /// </summary>
        public virtual void Initialize()
        {
            // The axis registration comes first. Motor registration only follows once an
            // NC4_MotorCreated notification arrives.
            ChangeObserver.Register(this, Axis.Id, _axisNotifications);
            UpdateCompleteSumStateInformation();
        }

        /// <summary>
        /// For alien motors, MotorDeviceId may not be known directly from the beginning. In those cases,
        /// this method handles setting the ID.
        /// </summary>
        protected void OnMotorCreatedOrRemoved()
        {
            // The motor argument is not read by RegisterForMotorEvents. The device ID is taken
            // from the axis again.
            RegisterForMotorEvents(Axis?.GetAlienMotor());
        }

        /// <summary>
        /// Register for the motor device ID changed event
        /// </summary>
        protected void RegisterForMotorEvents(IReadOnlyAlienMotor motor)
        {
            /*
             * Unregister first, in case this was called before to ensure there are no
             * references to older calls.
             */
            UnRegisterFromMotorEvents();

            // Without a device ID there is nothing to register under. The controller then keeps
            // listening only to axis notifications until the next motor creation.
            if (string.IsNullOrEmpty(Axis?.GetMotorDeviceId()))
            {
                return;
            }

            // The ID is stored so that a later unregister can address the same registration.
            MotorDeviceId = Axis.GetMotorDeviceId();
            ChangeObserver.Register(this, MotorDeviceId!, _motorNotifications);
        }

        /// <summary>
        /// Unregister the events
        /// </summary>
        protected void UnRegisterFromMotorEvents()
        {
            // The guard checks the stored MotorDeviceId, not the axis's current device ID.
            // Unregistering only happens while a registration is stored.
            if (string.IsNullOrEmpty(MotorDeviceId))
            {
                return;
            }

            ChangeObserver.UnRegister(this, MotorDeviceId!);
            // Cleared to empty rather than null, so the stored ID is never null after an
            // unregister.
            MotorDeviceId = string.Empty;
        }

        /// <summary>
        /// Explicit interface implementation that returns the runtime type of the controller,
        /// including any subclass.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
