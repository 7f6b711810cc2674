using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Attributes;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Backend.MotionProfile
{
    using MotionProfile = Shared.Load.DomainModel.MotionProfile.MotionProfile;

    [GenerateController]
    public partial class MotionProfileEditorController : IController, IChangeNotifiable
    {
        #region Fields

        /// <summary>
        /// The motion profile adapter
        /// </summary>
        private readonly IMotionProfile _motionProfileAdapter;

        /// <summary>
        /// The change observer
        /// </summary>
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// The motion profile calculation strategy
        /// </summary>
        private readonly CalculateMotionProfileControllerStrategy _calculateMotionProfileControllerStrategy;

        /// <summary>
        /// The state machine for motion profile calculation strategy
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>, CalculateMotionProfileInput, CalculateMotionProfileResult> _calculateMotionProfileStateMachine;

        /// <summary>
        /// Storage for the motion profile
        /// </summary>
        private MotionProfile _profile;

        /// <summary>
        /// The load cycle of the last valid motion profile result.
        /// </summary>
        private LoadCycleData _lastValidLoadCycle;

        /// <summary>
        /// Storage for the selected units
        /// </summary>
        private MotionProfileTableUnits _tableUnits;

        /// <summary>
        /// Selected additional options
        /// </summary>
        private IList<AdditionalOption> _additionalOptions;

        /// <summary>
        /// Quick Edit mode of motion profile editor enabled
        /// </summary>
        private bool _quickEditModeEnabled;

        #endregion

        #region Events

        /// <summary>
        /// Notify if motion profile changed
        /// </summary>
        public EventHandler MotionProfileChanged;

        /// <summary>
        /// Notify if the selection of additional values changed
        /// </summary>
        public EventHandler AdditionalOptionsChanged;

        /// <summary>
        /// Notify if the selected units changed
        /// </summary>
        public EventHandler UnitsChanged; 

        /// <summary>
        /// Notify if quick edit mode changed
        /// </summary>
        public EventHandler QuickEditModeChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Motion Profile
        /// </summary>
        public MotionProfile Profile
        {
            // Lazily restored from the adapter on first read; if the restore fails the field stays
            // null and the next read tries again.
            get
            {
                if (_profile == null)
                {
                    _motionProfileAdapter.TryRestoreMotionProfile(out _profile);
                }

                return _profile;
            }
            // An empty movement list is silently ignored, so the stored profile always keeps at
            // least one movement and no change event is raised for the rejected value.
            set
            {
                // Throws if value is null, since Movements is read before any check.
                if (value.Movements.Count <= 0) 
                    return;
                _profile = value;
                MotionProfileChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// SKM2 specific information to ensure that the motor has enough time to provide the regenerative brake power (RBP) 
        /// if the user has entered the same speed for operating point 1 and operating point 2. The speed of the servo motor 
        /// must change during the first travel section of the movement.
        /// </summary>
        public bool AreTheFirstAndLastPointsSpeedIdentical { get; private set; }

        /// <summary>
        /// Selected additional options
        /// </summary>
        public IList<AdditionalOption> AdditionalOptions
        {
            get
            {
                if (_additionalOptions == null)
                {
                    // Restored only while the field is null; later changes come in through the
                    // setter or the 60401 notification handling.
                    _motionProfileAdapter.TryRestoreAdditionalValuesSelection(out _additionalOptions);
                }

                return _additionalOptions;
            }
            set
            {
                _additionalOptions = value;
                AdditionalOptionsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The selected table units
        /// </summary>
        public MotionProfileTableUnits TableUnits
        {
            get
            {
                if (_tableUnits == null)
                {
                    // Same lazy pattern as Profile: a failed restore leaves the field null and the
                    // next read retries.
                    _motionProfileAdapter.TryRestoreUnitsForMotionProfile(out _tableUnits);
                }
                return _tableUnits;
            }
            set
            {
                _tableUnits = value;
                UnitsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Get relevant model type for assigned axis
        /// </summary>
        public ModelType MechanicsModelType => _motionProfileAdapter.GetAssignedModelType();

        /// <summary>
        /// Holds information about quickly editing the motion profile
        /// </summary>
        public bool QuickEditModeEnabled
        {
            get => _quickEditModeEnabled;
            private set
            {
                // Raising the event only on a real change keeps listeners from reacting to
                // repeated SetQuickEditMode calls with the same flag.
                if (_quickEditModeEnabled == value)
                {
                    return;
                }

                _quickEditModeEnabled = value;
                QuickEditModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// The notification ids that will be recognized by this controller
        /// </summary>
        private readonly HashSet<int> _motionProfileNotifications = new HashSet<int>
        {
            60401,
            60402
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="motionProfileAdapter">The motion profile adapter</param>
        /// <param name="changeObserver">The change observer</param>
        /// <param name="axis">The adapter for axis.</param>
        /// <param name="calculateMotionProfileService">The service for the axis movement calculation.</param>
        /// <param name="motionProfileCalculatorFactory">The factory to create calculators for the different axis types.</param>
        /// <param name="logger">Intended to log messages</param>
        public MotionProfileEditorController(IMotionProfile motionProfileAdapter, IChangeObserver changeObserver, IReadOnlyAxis axis,
            IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfileService, IMotionProfileCalculatorFactory motionProfileCalculatorFactory, ISizerLogger logger)
        {
            // These two fields are assigned before the strategy and state machine are built, so
            // nothing below can see them unset.
            _motionProfileAdapter = motionProfileAdapter;
            _changeObserver = changeObserver;

            // The axis may be null; the strategy then receives a null load adapter instead of the
            // constructor throwing.
            _calculateMotionProfileControllerStrategy = new CalculateMotionProfileControllerStrategy(axis?.GetLoadAdapter(),
                motionProfileCalculatorFactory, changeObserver);

            _calculateMotionProfileStateMachine = new ControllerStateMachine<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>, CalculateMotionProfileInput, CalculateMotionProfileResult>(
                                                                                                                    calculateMotionProfileService, 
                                                                                                                    _calculateMotionProfileControllerStrategy, 
                                                                                                                    logger);

            // Writing false through the setter raises no event, because the field already defaults
            // to false.
            QuickEditModeEnabled = false;
            AreTheFirstAndLastPointsSpeedIdentical = true;
        }

        /// <summary>
        /// Initialization of the data of the motion profile editor controller
        /// </summary>
        public void Initialize()
        {
            // Both handlers run before the observer registration, so the cached options and units
            // match storage before any 60401 or 60402 notification can arrive.
            HandleAdditionalOptionsChanged();
            HandleUnitsChanged();

            // Subscribing before the state machine initializes ensures no result raised during
            // initialization is missed.
            _calculateMotionProfileControllerStrategy.ResultChanged += OnResultChanged;
            _calculateMotionProfileStateMachine.Initialize();
            _changeObserver.Register(this, _motionProfileAdapter.Id, _motionProfileNotifications);
        }

        /// <summary>
        /// Deinitialize the data of the motion profile editor controller
        /// </summary>
        public void Deinitialize()
        {
            // Teardown runs in the reverse order of Initialize.
            _calculateMotionProfileStateMachine.Deinitialize();
            _calculateMotionProfileControllerStrategy.ResultChanged -= OnResultChanged;
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Sets the Quick Edit mode enabled or disabled
        /// </summary>
        /// <param name="flag">
        /// New value of <see cref="QuickEditModeEnabled"/>
        /// </param>
        public void SetQuickEditMode(bool flag)
        {
            // Leaving quick edit mode flushes the profile that was only calculated while the mode
            // was on; entering it writes nothing.
            QuickEditModeEnabled = flag;
            if (!QuickEditModeEnabled)
            {
                // This also runs when the mode was already off, so the current profile is written
                // again.
                SaveTempMotionProfile();
            }
        }

        /// <summary>
        /// Saves temporary data into the DE
        /// </summary>
        private void SaveTempMotionProfile()
        {
            var oldCursor = Mouse.OverrideCursor;
            // The previous cursor, possibly null, is put back afterwards; if either storage call
            // throws, the wait cursor stays.
            Mouse.OverrideCursor = Cursors.Wait;

            // The brake hint is triggered before SetMotionProfile, in the same order
            // StoreMotionProfile uses outside quick edit mode.
            _motionProfileAdapter.TriggerBrakeHintMessageInStorage(_profile);
            _motionProfileAdapter.SetMotionProfile(_profile, _additionalOptions);

            Mouse.OverrideCursor = oldCursor;
        }

        /// <summary>
        /// Stores the motion profile in the axis, if it is changed.
        /// </summary>
        /// <param name="profile">The motion profile to store on the axis, if it is changed.</param>
        /// <param name="selectedItemList">The list of selected options</param>
        public void StoreMotionProfile(MotionProfile profile, IList<AdditionalOption> selectedItemList)
        {
            // Requires _profile to be set, through the Profile getter or an earlier store, or this
            // dereferences null. An unchanged profile also leaves the options untouched.
            if (_profile.ValueEquals(profile))
            {
                return;
            }

            _profile = profile;
            _additionalOptions = selectedItemList;

            // In quick edit mode the profile is only recalculated and nothing is written to
            // storage until the mode is switched off.
            if (QuickEditModeEnabled)
            {
                _calculateMotionProfileControllerStrategy.Calculate(_profile);
            }
            else
            {
                _motionProfileAdapter.TriggerBrakeHintMessageInStorage(_profile);
                _motionProfileAdapter.SetMotionProfile(_profile, _additionalOptions);
            }
        }

        /// <summary>
        /// Event handler for the ResultChanged event of CalculateMotionProfileControllerStrategy.
        /// </summary>
        private void OnResultChanged(object sender, EventArgs e)
        {
            var tmpProfile = _calculateMotionProfileControllerStrategy.Result;

            // A null result leaves the profile, the speed flag and the last valid load cycle
            // unchanged, and no event is raised.
            if (tmpProfile == null)
            {
                return;
            }

            AreTheFirstAndLastPointsSpeedIdentical = tmpProfile.AreTheFirstAndLastPointsSpeedIdentical;
            _profile = tmpProfile.Profile;
            // An invalid profile still replaces _profile, but the load cycle of the last valid
            // result is kept. Listeners can then show the new profile together with the older
            // cycle.
            if (_profile.IsValid)
            {
                _lastValidLoadCycle = tmpProfile.LoadCycle;
            }

            // Unlike the Profile setter, this passes MotionProfileResultEventArgs, so handlers
            // must not assume EventArgs.Empty.
            MotionProfileChanged?.Invoke(this, new MotionProfileResultEventArgs(tmpProfile, _lastValidLoadCycle));
        }

        /// <summary>
        /// Stores the table units in the axis, if they are changed.
        /// </summary>
        /// <param name="units">The table units to store on the axis, if they are changed.</param>
        public void StoreUnits(MotionProfileTableUnits units)
        {
            // _tableUnits may still be null when neither HandleUnitsChanged nor the units getter
            // has restored it.
            if (Equals(_tableUnits, units))
            {
                return;
            }

            _tableUnits = units;
            _motionProfileAdapter.SetUnitsForMotionProfile(_tableUnits);
        }

        /// <summary>
        /// Stores the additional options in the adapter, if they are changed.
        /// </summary>
        /// <param name="additionalOptions">The chosen additional values to store on the storage, if they are changed.</param>
        public void StoreAdditionalOptions(IList<AdditionalOption> additionalOptions)
        {
            // Order matters: the same options in a different order count as a change and are
            // written again. Throws if either list is null.
            if (_additionalOptions.SequenceEqual(additionalOptions))
            {
                return;
            }

            _additionalOptions = additionalOptions;
            _motionProfileAdapter.SetAdditionalValuesSelection(_additionalOptions);
        }

        /// <summary>
        /// Handles changes of the units selected 
        /// </summary>
        private void HandleUnitsChanged()
        {
            // A failed restore and a null result both keep the cached units, so storage never
            // clears a selection here.
            if (!_motionProfileAdapter.TryRestoreUnitsForMotionProfile(out var units))
            {
                return;
            }

            if (units == null)
            {
                return;
            }

            // Going through the TableUnits setter raises UnitsChanged only when the units actually
            // differ from the cache.
            if (_tableUnits != null && units.Equals(_tableUnits))
            {
                return;
            }

            TableUnits = units;
        }

        /// <summary>
        /// Handles changes of the selected additional options  
        /// </summary>
        private void HandleAdditionalOptionsChanged()
        {
            if (!_motionProfileAdapter.TryRestoreAdditionalValuesSelection(out var additionalOptions))
            {
                return;
            }

            if (additionalOptions == null)
            {
                return;
            }

            // The comparison is order-sensitive, so a reordered list is treated as changed and
            // AdditionalOptionsChanged is raised.
            if (_additionalOptions != null && additionalOptions.SequenceEqual(_additionalOptions))
            {
                return;
            }

            AdditionalOptions = additionalOptions;
        }

        /// <inheritdoc cref="IChangeNotifiable.Notify"/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container for this adapter's Id is handled; notifications for other objects
            // are ignored, and a missing entry gives null.
            HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _motionProfileAdapter.Id));
        }

        /// <summary>
        /// Handles the given notifications and takes update actions accordingly.
        /// </summary>
        /// <param name="occurredNotifications">The notifications</param>
        private void HandleMotionProfileNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // Both ids are checked separately, so one batch can refresh the options and the units
            // together.
            if ((occurredNotifications.GetNotifications()
                    .FirstOrDefault(notification => notification.NotificationId == 60401) != null))
            {
                HandleAdditionalOptionsChanged();
            }

            if (occurredNotifications.GetNotifications()
                    .FirstOrDefault(notification => notification.NotificationId == 60402) != null)
            {
                HandleUnitsChanged();
            }
        }

        /// <summary>
        /// Gets the ID of the motion profile adapter.
        /// </summary>
        /// <returns></returns>
        public string GetMotionProfileDeviceId()
        {
            // The null-conditional only matters when the controller was built without an adapter;
            // the other members use the adapter without this check.
            return _motionProfileAdapter?.Id;
        }
    }
}
