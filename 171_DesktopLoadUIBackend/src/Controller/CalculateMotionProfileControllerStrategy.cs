/*
 * Keeps a motion-profile calculation for one axis in step with three sources: the axis, the load
 * group's mechanical system, and the load group's motion profile. Notify handles the axis
 * container first, where 60002 and 60003 cause the system or the profile to be registered again.
 * It then checks the containers of the registered system and profile, and each match raises
 * InputChanged. Calculate lets a caller supply a specific profile, which the next GetInputData
 * call uses once before it goes back to the axis-only calculator. The state and result reported by
 * the search service are stored and announced through StateChanged and ResultChanged.
 */
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MotionProfile;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.UI.Backend.Controller
{
    using MotionProfile = Shared.Load.DomainModel.MotionProfile.MotionProfile;

    public class CalculateMotionProfileControllerStrategy : IControllerStrategyWithResult<CalculateMotionProfileInput, CalculateMotionProfileResult>, IChangeNotifiable
    {
        private readonly IReadOnlyLoadAdapter _loadAdapter;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// The mechanical system registered with the observer, or null when none is registered;
        /// Notify uses its Id to find the matching container.
        /// </summary>
        private IReadOnlyMechanicalSystem? _mechanicalSystem;
        /// <summary>
        /// The motion profile registered with the observer, or null when none is registered; Notify
        /// uses its Id in the same way.
        /// </summary>
        private IReadOnlyMotionProfile? _motionProfile;

        /// <summary>
        /// Ids registered for the axis. HandleLoadNotifications checks each one separately, so a
        /// single container can cause both the system and the profile to be registered again.
        /// </summary>
        private readonly HashSet<int> _loadNotifications = new HashSet<int>
        {
            60002,
            60003,
        };

        /// <summary>
        /// Ids registered for the tracked mechanical system; any match raises InputChanged.
        /// </summary>
        private readonly HashSet<int> _mechanicalSystemNotifications = new HashSet<int>
        {
            60309,
        };

        /// <summary>
        /// Ids registered for the tracked motion profile; any match raises InputChanged.
        /// </summary>
        private readonly HashSet<int> _motionProfileNotifications = new HashSet<int>
        {
            60409,
        };

        public event EventHandler? InputChanged;

        public event EventHandler? StateChanged;

        public event EventHandler? ResultChanged;

        private SearchServiceState _state;

        public SearchServiceState State
        {
            get => _state;
            private set
            {
                // StateChanged is raised on every assignment, even when the value is unchanged.
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private CalculateMotionProfileResult? _result;

        public CalculateMotionProfileResult? Result
        {
            get => _result;
            private set
            {
                // ResultChanged is raised on every assignment, including a repeated result.
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public CalculateMotionProfileControllerStrategy(
            IReadOnlyLoadAdapter loadAdapter,
            IMotionProfileCalculatorFactory motionProfileCalculatorFactory,
            IChangeObserver changeObserver)
        {
            _loadAdapter = loadAdapter;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// Nothing is registered when there is no load adapter. With a null load group, both
        /// helpers receive null and only the axis is registered.
        /// </summary>
        public void RegisterForEvents()
        {
            if (_loadAdapter is null)
                return;

            _changeObserver.Register(this, _loadAdapter.GetAxisId(), _loadNotifications);
            RegisterMechanicalSystemAdapter(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
            RegisterMotionProfileAdapter(_loadAdapter.GetLoadGroup()?.GetMotionProfile());
        }

        /// <summary>
        /// Drops the axis, system and profile registrations in a single observer call.
        /// </summary>
        public void UnregisterFromEvents()
        {
            _changeObserver.UnRegisterAll(this);
        }


        /// <summary>
        /// A profile stored by Calculate is passed to the factory and then cleared, so exactly one
        /// input uses it. For example, Calculate(p) followed by two GetInputData calls yields
        /// Create(axisId, p) and then Create(axisId).
        /// </summary>
        public CalculateMotionProfileInput GetInputData()
        {
            if (_profile == null)
            {
                return new CalculateMotionProfileInput(_motionProfileCalculatorFactory.Create(_loadAdapter.GetAxisId()));
            }

            var calculateMotionProfileInput = new CalculateMotionProfileInput(_motionProfileCalculatorFactory.Create(_loadAdapter.GetAxisId(), _profile));
            _profile = null;
            return calculateMotionProfileInput;
        }

        /// <summary>
        /// Always Done, because no inputs are validated here.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Done;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        /// <summary>
        /// The progress value is dropped and raises no event.
        /// </summary>
        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(CalculateMotionProfileResult result)
        {
            Result = result;
        }

        /// <summary>
        /// The profile handed in by Calculate and waiting for GetInputData; null when none is
        /// pending.
        /// </summary>
        private MotionProfile? _profile;

        /// <summary>
        /// The profile is stored before InputChanged is raised, so a handler that calls
        /// GetInputData during the event already sees it. A second call before GetInputData
        /// replaces the first profile.
        /// </summary>
        public void Calculate(MotionProfile profile)
        {
            _profile = profile;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The axis container comes first because it may swap the registered system or profile; the
        /// later lookups then use the new ids.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleLoadNotifications(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == _loadAdapter.GetAxisId()));

            if (_mechanicalSystem is not null)
                HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationContainer =>
                    notificationContainer.ObjectId == _mechanicalSystem.Id));

            if (_motionProfile is not null)
                HandleMotionProfileNotifications(notifications.FirstOrDefault(notificationContainer =>
                    notificationContainer.ObjectId == _motionProfile.Id));
        }

        /// <summary>
        /// Both ids are searched in the same container. The system change is handled before the
        /// profile change, and each is handled only when it carries additional info.
        /// </summary>
        private void HandleLoadNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
                return;

            Notification? mechanicalSystemChange = occurredNotifications.GetNotifications()
                .FirstOrDefault(notification =>
                    notification.NotificationId == 60002);

            Notification? motionProfileChange = occurredNotifications.GetNotifications()
                .FirstOrDefault(notification =>
                    notification.NotificationId == 60003);

            if (mechanicalSystemChange?.AdditionalInfo != null)
                OnMechanicalSystemCreatedOrRemoved(mechanicalSystemChange.AdditionalInfo.ObjectExistenceChanges);

            if (motionProfileChange?.AdditionalInfo != null)
                OnMotionProfileCreatedOrRemoved(motionProfileChange.AdditionalInfo.ObjectExistenceChanges);
        }

        /// <summary>
        /// Raises InputChanged once if the container shares any id with
        /// _mechanicalSystemNotifications.
        /// </summary>
        private void HandleMechanicalSystemNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
                return;

            if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
                InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An empty set throws ArgumentOutOfRangeException. Otherwise the system is read again and
        /// registered again, and InputChanged is raised. When a batch carries both 60002 and 60003
        /// with info, the event fires twice.
        /// </summary>
        private void OnMechanicalSystemCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            if (1 > entries.Count)
                throw new ArgumentOutOfRangeException(nameof(entries));

            RegisterMechanicalSystemAdapter(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
            InputChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// The old registration is removed first, so at most one system is registered; a null
        /// argument leaves none.
        /// </summary>
        private void RegisterMechanicalSystemAdapter(IReadOnlyMechanicalSystem? mechanicalSystem)
        {
            UnRegisterMechanicalSystemAdapter();

            if (mechanicalSystem is not null)
            {
                _mechanicalSystem = mechanicalSystem;
                _changeObserver.Register(this, _mechanicalSystem.Id, _mechanicalSystemNotifications);
            }
        }

        /// <summary>
        /// Clearing the field stops Notify from searching for the old system's container.
        /// </summary>
        private void UnRegisterMechanicalSystemAdapter()
        {
            if (_mechanicalSystem is not null)
            {
                _changeObserver.UnRegister(this, _mechanicalSystem.Id);
                _mechanicalSystem = null;
            }
        }

        /// <summary>
        /// Raises InputChanged once if the container shares any id with
        /// _motionProfileNotifications.
        /// </summary>
        private void HandleMotionProfileNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
                return;

            if (occurredNotifications.GetNotificationIds().Intersect(_motionProfileNotifications).Any())
                InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An empty set throws. Otherwise the profile is read again from the load group and
        /// registered again, and InputChanged is raised even when the profile is unchanged.
        /// </summary>
        private void OnMotionProfileCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {
            if (1 > entries.Count)
                throw new ArgumentOutOfRangeException(nameof(entries));

            RegisterMotionProfileAdapter(_loadAdapter.GetLoadGroup()?.GetMotionProfile());
            InputChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// The previous profile is unregistered first, so at most one profile is tracked; a null
        /// argument leaves none.
        /// </summary>
        private void RegisterMotionProfileAdapter(IReadOnlyMotionProfile? motionProfile)
        {
            UnRegisterMotionProfileAdapter();

            if (motionProfile is not null)
            {
                _motionProfile = motionProfile;
                _changeObserver.Register(this, _motionProfile.Id, _motionProfileNotifications);
            }
        }

        /// <summary>
        /// The field is reset after unregistering, so Notify skips the profile lookup until a new
        /// profile is registered.
        /// </summary>
        private void UnRegisterMotionProfileAdapter()
        {
            if (_motionProfile is not null)
            {
                _changeObserver.UnRegister(this, _motionProfile.Id);
                _motionProfile = null;
            }
        }
    }
}
