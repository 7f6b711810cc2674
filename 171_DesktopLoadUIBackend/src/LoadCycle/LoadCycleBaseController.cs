/*
 * Keeps a UI-side copy of one axis's load cycle, transmission and discretized load in step with
 * the stored load cycle, and raises ControllerDataChanged with the name of each property it
 * updates. Initialize loads the current load cycle and gears, subscribes to the discretization
 * strategy's StateChanged, starts the state machine and registers with the change observer for two
 * notification ids on the load cycle's Id. Deinitialize undoes these steps. Incoming notifications
 * are routed by id to reload either the load cycle or the transmission. A finished discretization
 * reloads the discretized load and falls back to the last valid one when the run produced none,
 * and derived classes decide how the data is written back through SaveMechanicalSystem.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Broker;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Helpers;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public abstract class LoadCycleBaseController : ILoadCycleBaseController, IChangeNotifiable
    {
        protected readonly ICalculateDiscretizedLoadControllerStrategy CalculateDiscretizedLoadControllerStrategy;
        protected readonly ControllerStateMachine<
            IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>,
            CalculateDiscretizedLoadInput,
            CalculateDiscretizedLoadResult>
            CalculateDiscretizedLoadStateMachine;
        protected readonly IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> CalculateLoad;
        protected readonly IAxis Axis;
        /// <summary>
        /// Resolved once in the constructor. Every read, write and observer registration goes
        /// through it, and its Id selects which notification container this controller handles.
        /// </summary>
        protected readonly Shared.Load.Infrastructure.Adapter.Interfaces.ILoadCycle _loadCycle;
        protected readonly IChangeObserver ChangeObserver;

        public event EventHandler<string>? ControllerDataChanged;

        /// <summary>
        /// Registered in Initialize. HandleLoadCycleNotifications in this class reacts to 60200 by
        /// reloading the load cycle and to 60130 by reloading the transmission.
        /// </summary>
        private readonly HashSet<int> _loadCycleNotifications = [60200, 60130];

        protected LoadCycleBaseController(
            IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory)
        {
            // One strategy instance is shared by the state machine and by the handlers below,
            // which read its State and Result.
            CalculateDiscretizedLoadControllerStrategy = new CalculateDiscretizedLoadControllerStrategy(axis, changeObserver, loadDiscretizerFactory);
            CalculateDiscretizedLoadStateMachine = new(calculateDiscretizedLoad, CalculateDiscretizedLoadControllerStrategy, logger);
            CalculateLoad = calculateLoad;
            Axis = axis;
            // Assumes the axis has a load group with a load cycle. If the chain yields null,
            // _loadCycle is null and Initialize fails on its first use of it.
            _loadCycle = Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle()!;
            ChangeObserver = changeObserver;
        }


        public LoadCycleData? LoadCycle { get; set; }

        public DiscretizedLoad? DiscretizedLoad { get; set; }

        public SearchServiceState DiscretizationSearchServiceState { get; set; }

        /// <summary>
        /// Recomputed from Transmission on every read, so it follows a newly assigned transmission
        /// at once. No event is raised for it.
        /// </summary>
        public double GearboxRatio =>
            LoadCycleHelpers.CalculateGearboxRatio(1, Transmission);

        public Transmission? Transmission { get; set; }

        /// <summary>
        /// The two loads fill LoadCycle and Transmission and raise their events before the
        /// subscription and registration, so later handlers start from current values.
        /// </summary>
        public virtual void Initialize()
        {
            OnLoadCycleChanged();
            OnGearsHaveChanged();

            // Subscribing before the state machine is initialized means any state change raised
            // during its initialization already reaches OnDiscretizationStateChanged.
            CalculateDiscretizedLoadControllerStrategy.StateChanged += OnDiscretizationStateChanged;
            CalculateDiscretizedLoadStateMachine.Initialize();

            // Registers only this class's ids. Derived controllers add their own registration for
            // the same Id after calling this method.
            ChangeObserver.Register(this, _loadCycle.Id, _loadCycleNotifications);
        }

        public virtual void Deinitialize()
        {
            CalculateDiscretizedLoadControllerStrategy.StateChanged -= OnDiscretizationStateChanged;
            CalculateDiscretizedLoadStateMachine.Deinitialize();

            ChangeObserver.UnRegisterAll(this);
        }

        public virtual void SaveGearbox()
        {
            // Writes whatever Transmission holds. The null-forgiving operator means callers are
            // expected to have loaded or set a transmission first.
            _loadCycle.TrySetTransmission(Transmission!);
        }

        public virtual void CallCalculateLoadService(LoadCycleData input)
        {
            var calculateLoadInput = new CalculateLoadCycleServiceInput { LoadCycle = input };
            // Runs synchronously. If the service returns null, LoadCycle becomes null, and that
            // null is then saved and published.
            var calculatedLoadCycle = CalculateLoad.RequestSync(calculateLoadInput);
            LoadCycle = calculatedLoadCycle?.LoadCycle;
            // Saving happens before the event, so listeners reacting to LoadCycle find the stored
            // data already updated.
            SaveMechanicalSystem();

            InvokeEvent(nameof(LoadCycle));
        }

        protected virtual void InvokeEvent(string propertyName)
        {
            ControllerDataChanged?.Invoke(this, propertyName);
        }

        private void OnDiscretizedLoadChanged()
        {
            // The result is read before LoadCycle is refreshed. Null means the run produced no
            // discretized load.
            DiscretizedLoad? newDiscretizedLoad = CalculateDiscretizedLoadControllerStrategy.Result?.DiscretizedLoad;

            // LoadCycle is refreshed from storage for the segment check below. A null Load or
            // LoadSegments, or zero segments, makes the lifted comparison false and leads to the
            // clearing branch at the end.
            LoadCycle = _loadCycle.GetLoadCycleData();

            // Berechnung ist fertig
            if (LoadCycle?.Load?.LoadSegments?.Count > 0)
            {
                DiscretizedLoad? oldDiscretizedLoad = _loadCycle.GetLastValidDiscretizedLoad();

                // Es kam kein neu entdiskretisiertes Lastspiel heraus
                if (newDiscretizedLoad == null && oldDiscretizedLoad != null)
                {
                    // Keeps the last valid result visible when a finished run produced nothing,
                    // instead of clearing the view.
                    DiscretizedLoad = oldDiscretizedLoad;
                    InvokeEvent(nameof(DiscretizedLoad));
                    return;
                }

                DiscretizedLoad = newDiscretizedLoad;

                // A result is written back only when it changed. Equals accepts null on either
                // side, so a null result with a null old one stores nothing.
                if (!Equals(oldDiscretizedLoad, newDiscretizedLoad))
                {
                    _loadCycle.SetLastValidDiscretizedLoad(newDiscretizedLoad);
                }

                InvokeEvent(nameof(DiscretizedLoad));
                return;
            }

            // Kein Lastkollektiv vorhanden
            if (DiscretizedLoad is not null)
            {
                // Clears only when something is shown, so an already empty value raises no second
                // event.
                DiscretizedLoad = null;
                InvokeEvent(nameof(DiscretizedLoad));
            }
        }

        /// <summary>
        /// __Uninitialized__ is ignored completely, ServiceIsRunning only updates the state, and any other state is
        /// treated as finished and reloads the result before the state is published.
        /// </summary>
        private void OnDiscretizationStateChanged(object? sender, EventArgs e)
        {
            var newState = CalculateDiscretizedLoadControllerStrategy.State;
            switch (newState)
            {
                case SearchServiceState.__Uninitialized__:
                    return;
                case SearchServiceState.ServiceIsRunning:
                    break;
                // Example: a Running state followed by a finished state. The first call only
                // publishes Running. The second call reloads the result and then publishes the
                // finished state, so listeners see the data before the new state.
                default:
                    OnDiscretizedLoadChanged();
                    break;
            }
            // Raises the event only when the value differs from the last published one, so
            // repeating the same state raises nothing.
            if (newState != DiscretizationSearchServiceState)
            {
                DiscretizationSearchServiceState = newState;
                InvokeEvent(nameof(DiscretizationSearchServiceState));
            }
        }

        /// <summary>
        /// Base behaviour takes the stored data as it is, null included, and raises the LoadCycle
        /// event in both branches.
        /// </summary>
        protected virtual void OnLoadCycleChanged()
        {
            LoadCycleData? newLoadCycle = _loadCycle.GetLoadCycleData();

            if (newLoadCycle != null)
            {
                LoadCycle = newLoadCycle;
                InvokeEvent(nameof(LoadCycle));
            }
            else
            {
                LoadCycle = null!;
                InvokeEvent(nameof(LoadCycle));
            }
        }

        private void OnGearsHaveChanged()
        {
            // When the stored transmission cannot be read, Transmission keeps its previous value
            // and no event is raised.
            if (_loadCycle.TryGetTransmission(out Transmission? newTrans))
            {
                UpdateGearsIfNeeded(newTrans);
            }
        }

        /// <summary>
        /// Replaces and publishes the transmission when either side is null, when the element
        /// counts differ, or when the two are not Equal. An equal transmission with the same count
        /// is left as it is.
        /// </summary>
        private void UpdateGearsIfNeeded(Transmission? newTrans)
        {
            if (newTrans is null ||
                Transmission is null ||
                newTrans.Elements.Count != Transmission.Elements.Count)
            {
                Transmission = newTrans;
                InvokeEvent(nameof(Transmission));
            }
            else if (!Equals(Transmission, newTrans))
            {
                Transmission = newTrans;
                InvokeEvent(nameof(Transmission));
            }
        }

        public MechanicalSystemDefinition? GetMechanicalSystemDefinition()
        {
            // The Try result is ignored, so the out value is returned whether or not the lookup
            // succeeded.
            _loadCycle.TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition? msd);
            return msd;
        }

        public abstract void SaveMechanicalSystem();

        public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container whose ObjectId matches this load cycle is handled, and the first
            // match is taken. Containers for other objects are ignored.
            HandleLoadCycleNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _loadCycle.Id));
        }

        private void HandleLoadCycleNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
            {
                return;
            }

            Notification? changedLoadCycle = occurredNotifications.GetNotifications()
                .FirstOrDefault(notification => notification.NotificationId == 60200);
            Notification? gearsHaveChanged =
                occurredNotifications.GetNotifications().FirstOrDefault(notification =>
                    notification.NotificationId == 60130);

            // The two checks are independent, so a batch with both ids reloads the load cycle
            // first and the transmission second.
            if (changedLoadCycle is not null)
            {
                OnLoadCycleChanged();
            }

            if (gearsHaveChanged is not null)
            {
                OnGearsHaveChanged();
            }
        }

        /// <summary>
        /// Explicit implementation for the observer interface that returns the runtime type, so a
        /// derived controller reports its own class.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
