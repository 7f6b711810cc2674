/*
 * Keeps the mechanical-system calculation for one axis in step with change notifications.
 * RegisterForEvents subscribes to the axis id and to the load group's current mechanical system.
 * Notify then passes each batch to the load handler first and the mechanical-system handler
 * second; either one can raise InputChanged. GetInputData builds a new calculator input whenever
 * it is called, and SetSearchServiceState and SetSearchServiceResult store what the search service
 * reports and raise StateChanged or ResultChanged. The _mechanicalSystem field holds whichever
 * system is registered at the moment, and Notify uses its Id.
 */
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.UI.Backend.Controller
{
    public class CalculateMechanicalSystemControllerStrategy : IControllerStrategyWithResult<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>, IChangeNotifiable
    {
        private readonly ILoadAdapter _loadAdapter;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// The mechanical system registered with the observer, or null when none is registered; its
        /// Id picks the notification container that Notify passes to
        /// HandleMechanicalSystemNotifications.
        /// </summary>
        private IMechanicalSystem? _mechanicalSystem;

        /// <summary>
        /// Ids registered for the axis id. HandleLoadNotifications checks only 60002, so an id
        /// added here has no effect unless that handler also looks for it.
        /// </summary>
        private readonly HashSet<int> _loadNotifications = new HashSet<int>
        {
            60002,
        };

        /// <summary>
        /// Ids registered for the tracked mechanical system; a container holding any of them raises
        /// InputChanged.
        /// </summary>
        private readonly HashSet<int> _mechanicalSystemNotifications = new HashSet<int>
        {
            60309,
        };

        public event EventHandler? InputChanged;

        public event EventHandler? StateChanged;

        public event EventHandler? ResultChanged;

        private SearchServiceState _state;

        public SearchServiceState State
        {
            get => _state;
            // StateChanged is raised on every assignment, even when the value is unchanged.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private CalculateMechanicalSystemResult? _result;

        public CalculateMechanicalSystemResult? Result
        {
            get => _result;
            // ResultChanged is raised on every assignment, including a null or repeated result.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public CalculateMechanicalSystemControllerStrategy(
            ILoadAdapter loadAdapter,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            IChangeObserver changeObserver)
        {
            _loadAdapter = loadAdapter;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// Without a load adapter nothing is registered. The axis registration comes first, then
        /// the load group's current system, if any; a null load group leaves no system registered.
        /// </summary>
        public void RegisterForEvents()
        {
            if (_loadAdapter is null)
                return;

            _changeObserver.Register(this, _loadAdapter.GetAxisId(), _loadNotifications);
            RegisterMechanicalSystemAdapter(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
        }

        /// <summary>
        /// Removes every registration this instance holds with the observer, for the axis as well
        /// as for the mechanical system.
        /// </summary>
        public void UnregisterFromEvents()
        {
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Each call asks the factory for a new calculator for the axis id, so the input reflects
        /// the load as it is at call time.
        /// </summary>
        public CalculateMechanicalSystemInput GetInputData()
        {
            return new CalculateMechanicalSystemInput(_mechanicalSystemCalculatorFactory.Create(_loadAdapter.GetAxisId()));
        }

        /// <summary>
        /// Always reports Done, because this strategy validates no inputs.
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

        public void SetSearchServiceResult(CalculateMechanicalSystemResult result)
        {
            Result = result;
        }

        /// <summary>
        /// The axis container is handled first because it may replace _mechanicalSystem, so the
        /// second lookup uses the id of the newly registered system. Only the first container that
        /// matches each id is used.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleLoadNotifications(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == _loadAdapter.GetAxisId()));

            if (_mechanicalSystem is not null)
                HandleMechanicalSystemNotifications(notifications.FirstOrDefault(notificationContainer =>
                    notificationContainer.ObjectId == _mechanicalSystem.Id));
        }

        /// <summary>
        /// Null means the batch held nothing for the axis. Only the first 60002 notification is
        /// read, and it has an effect only when it carries additional info.
        /// </summary>
        private void HandleLoadNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
                return;

            Notification? load = occurredNotifications.GetNotifications()
                .FirstOrDefault(notification =>
                    notification.NotificationId == 60002);

            if (load?.AdditionalInfo != null)
                OnMechanicalSystemCreatedOrRemoved(load.AdditionalInfo.ObjectExistenceChanges);
        }

        /// <summary>
        /// InputChanged is raised once when the container's ids overlap the watched set. For
        /// example, ids {60309, 5} intersect to {60309}, so the event fires.
        /// </summary>
        private void HandleMechanicalSystemNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
                return;

            if (occurredNotifications.GetNotificationIds().Intersect(_mechanicalSystemNotifications).Any())
                InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An empty set throws ArgumentOutOfRangeException. A non-empty set is not inspected
        /// further: the system is read again from the load group and registered again, and
        /// InputChanged is raised even when the system is the same object as before.
        /// </summary>
        private void OnMechanicalSystemCreatedOrRemoved(HashSet<ObjectExistenceEntry> entries)
        {

            if (1 > entries.Count)
                throw new ArgumentOutOfRangeException(nameof(entries));

            RegisterMechanicalSystemAdapter(_loadAdapter.GetLoadGroup()?.GetMechanicalSystem());
            InputChanged?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// The old registration is removed first, so at most one mechanical system is registered.
        /// Passing null leaves _mechanicalSystem null with no registration.
        /// </summary>
        private void RegisterMechanicalSystemAdapter(IMechanicalSystem? mechanicalSystem)
        {
            UnRegisterMechanicalSystemAdapter();

            if (mechanicalSystem is not null)
            {
                _mechanicalSystem = mechanicalSystem;
                _changeObserver.Register(this, _mechanicalSystem.Id, _mechanicalSystemNotifications);
            }
        }

        /// <summary>
        /// The field is cleared after unregistering so that Notify stops looking up containers for
        /// a system that is no longer registered.
        /// </summary>
        private void UnRegisterMechanicalSystemAdapter()
        {
            if (_mechanicalSystem is not null)
            {
                _changeObserver.UnRegister(this, _mechanicalSystem.Id);
                _mechanicalSystem = null;
            }
        }
    }
}
