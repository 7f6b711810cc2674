/*
 * Listens for axis and load changes through a shared change observer and holds the latest search
 * state and result for a requirements controller. RegisterForEvents subscribes to the axis's
 * load-created-or-removed notification, to data changes of the current load, and, through abstract
 * hooks that subclasses supply, to load-distribution and load-cycle events. Every Notify call
 * raises InputChanged, and every SetSearchServiceState or SetSearchServiceResult call raises
 * ResultChanged, so listeners then re-read GetInputData or ServiceState and ServiceResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Common
{
    public abstract class RequirementsControllerStrategyBase<TInput, TResult> :
        IControllerStrategy<TInput, TResult>, IChangeNotifiable, IControllerStrategyResult<TResult>
    {
        protected IReadOnlyAxis ReadOnlyAxis;
        private IReadOnlyLoad4Dimensioning _load4Dimensioning;
        protected IChangeObserver ChangeObserver { get; }

        protected HashSet<int> _axisNotifications { get; } = new()
        {
            (int)AxisNotifications.LoadCreatedOrRemoved
        };

        protected HashSet<int> _loadNotifications = new()
        {
            (int)LoadNotifications.LoadDataChanged
        };

        private SearchServiceState _serviceState;
        private TResult _serviceResult;

        protected RequirementsControllerStrategyBase(IReadOnlyAxis readOnlyAxis, IChangeObserver changeObserver)
        {
            ReadOnlyAxis = readOnlyAxis;
            ChangeObserver = changeObserver;
        }

        public event EventHandler InputChanged;

        public void RegisterForEvents()
        {
            ChangeObserver.Register(this, ReadOnlyAxis.Id, _axisNotifications);
            RegisterForLoadDistributionEvents();

            // The load is registered only if the axis has one now; a load added later is picked up
            // through the LoadCreatedOrRemoved notification.
            if (ReadOnlyAxis.GetLoadAdapter().Load4Dimensioning is { } load)
            {
                RegisterLoad(load);
            }

            if (ReadOnlyAxis?.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle() is { } loadCycle)
            {
                RegisterForLoadCycleEvents(loadCycle);
            }
        }

        public void UnregisterFromEvents()
        {
            ChangeObserver.UnRegisterAll(this);
        }

        public ValidationState GetStateOfInputs()
        {
            // Always reports the inputs as valid, whatever the axis or load holds.
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            ServiceState = state;
        }

        public int Progress { get; }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(TResult result)
        {
            ServiceResult = result;
        }

        public event EventHandler ResultChanged;

        public SearchServiceState ServiceState
        {
            get => _serviceState;
            // ResultChanged fires on every set, even when the new value equals the old one, so a
            // state update and a result update each notify listeners separately.
            private set
            {
                _serviceState = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TResult ServiceResult
        {
            get => _serviceResult;
            private set
            {
                _serviceResult = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnLoadCreatedOrRemoved()
        {
            // The old load is dropped first, then whatever load the axis holds now is registered;
            // if the load was removed, RegisterLoad returns with nothing registered.
            UnRegisterLoad();
            RegisterLoad(ReadOnlyAxis.GetLoadAdapter().Load4Dimensioning);
        }

        protected void RegisterLoad(IReadOnlyLoad4Dimensioning load4Dimensioning)
        {
            // Unregistering first keeps at most one load registration at a time, even when
            // RegisterLoad is called twice in a row.
            UnRegisterLoad();
            if (load4Dimensioning == null)
            {
                return;
            }

            _load4Dimensioning = load4Dimensioning;
            ChangeObserver.Register(this, _load4Dimensioning.Id, _loadNotifications);
        }

        protected void UnRegisterLoad()
        {
            if (_load4Dimensioning is not null)
            {
                ChangeObserver.UnRegister(this, _load4Dimensioning.Id);
                _load4Dimensioning = null;
            }
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container whose ObjectId is the axis id is inspected; load-data
            // notifications get no handling beyond the InputChanged below, which fires for every
            // batch.
            HandleAxisNotifications(
                notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == ReadOnlyAxis.Id));
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAxisNotifications(OccurredNotifications axisNotifications)
        {
            if (axisNotifications == null)
            {
                return;
            }

            if (axisNotifications.GetNotificationIds().Contains((int)AxisNotifications.LoadCreatedOrRemoved))
            {
                OnLoadCreatedOrRemoved();
            }
        }

        protected abstract void RegisterForLoadDistributionEvents();

        protected abstract void UnRegisterFromLoadDistributionEvents();

        protected abstract void RegisterForLoadCycleEvents(IReadOnlyLoadCycle readOnlyLoadCycle);

        protected abstract void UnRegisterFromLoadCycleEvents();

        public abstract TInput GetInputData();

        Type IChangeNotifiable.GetType()
        {
            // Resolves to object.GetType because the explicit implementation cannot be reached by
            // its simple name, so it returns the concrete subclass's runtime type instead of
            // recursing.
            return GetType();
        }
    }
}
