// Added for the build: the strategy through which 172's LoadCharacteristicCurveViewModel has the load characteristic curves created.
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Backend.LoadCharacteristic
{
    /// <summary>
    /// Hands the stored load characteristic of the axis to the curve service and keeps its result; a change of
    /// the characteristic (N_LoadCharacteristicDataChanged) asks for new curves.
    /// </summary>
    public class LoadCharacteristicCurvesControllerStrategy : IControllerStrategy<CreateLoadCharacteristicCurvesInput, CreateLoadCharacteristicCurvesResult>, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Cached by RegisterForEvents. It stays null until then, or when the axis has no load
        /// adapter, group or cycle; GetStateOfInputs then reports Failed.
        /// </summary>
        private IReadOnlyLoadCycle _loadCycle;
        private CreateLoadCharacteristicCurvesResult _curves;
        private SearchServiceState _state;

        public event EventHandler InputChanged;
        public event EventHandler CurvesChanged;
        public event EventHandler StateChanged;

        public LoadCharacteristicCurvesControllerStrategy(IAxis axis, IChangeObserver changeObserver)
        {
            _axis = axis;
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// The setter raises CurvesChanged on every assignment, even when the same result object is
        /// set again.
        /// </summary>
        public CreateLoadCharacteristicCurvesResult Curves
        {
            get => _curves;
            private set
            {
                _curves = value;
                CurvesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Like Curves, every assignment raises StateChanged, including one that repeats the
        /// current state.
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

        /// <summary>Whether the characteristic that the curves were made from is valid.</summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Reads the load cycle once. Only that cycle's id is registered, so a cycle that replaces
        /// it later is not followed until this method runs again.
        /// </summary>
        public void RegisterForEvents()
        {
            _loadCycle = _axis.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle();
            if (_loadCycle != null)
            {
                // Only the data-changed notification of this cycle is subscribed, and Notify
                // filters on the same id and number.
                _changeObserver.Register(this, _loadCycle.Id, [(int)ESimNotifications.N_LoadCharacteristicDataChanged]);
            }
        }

        public void UnregisterFromEvents()
        {
            // Drops every registration of this instance; _loadCycle keeps its value.
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>Without a stored characteristic there is nothing to draw.</summary>
        public ValidationState GetStateOfInputs()
        {
            // Done needs both a cached cycle and stored characteristic data. The out value is
            // discarded here because GetInputData reads the data again.
            return _loadCycle != null && _loadCycle.TryGetLoadCharacteristicData(out _) ? ValidationState.Done : ValidationState.Failed;
        }

        public CreateLoadCharacteristicCurvesInput GetInputData()
        {
            // Relies on GetStateOfInputs having reported Done, so _loadCycle is set here. The bool
            // result is ignored and data may be null, which the next line maps to IsValid false.
            _loadCycle.TryGetLoadCharacteristicData(out var data);
            // IsValid is set as a side effect of building the input, so it always describes the
            // characteristic that the latest curve request was built from.
            IsValid = data?.IsValid ?? false;
            return new CreateLoadCharacteristicCurvesInput(data);
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            // The curve view shows no progress.
        }

        public void SetSearchServiceResult(CreateLoadCharacteristicCurvesResult result)
        {
            Curves = result;
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the first entry for the cached cycle's id counts. Without such an entry ids is
            // null and nothing is raised.
            var ids = notifications.FirstOrDefault(n => n.ObjectId == _loadCycle?.Id)?.GetNotificationIds();
            if (ids != null && ids.Contains((int)ESimNotifications.N_LoadCharacteristicDataChanged))
            {
                // The event carries no data; it only signals that the stored characteristic has
                // changed.
                InputChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The explicit IChangeNotifiable member returns the runtime type through object.GetType.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
