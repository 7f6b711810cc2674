// Added for the build: the load characteristic editor's controller that 172's LoadCharacteristicEditorViewModel drives.
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Backend.LoadCharacteristic
{
    /// <summary>
    /// Keeps a copy of the load characteristic and its editor units of the axis' load cycle device, writes the
    /// editor's changes back to it and reports each change of the stored data through ControllerDataChanged with
    /// the property name ("LoadCharacteristicData", "EditorUnits").
    /// </summary>
    public class LoadCharacteristicEditorController : IChangeNotifiable
    {
        private readonly ILoadAdapter _loadAdapter;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Set by Initialize. It stays null when the adapter has no load group or cycle; the Save
        /// methods then do nothing and no notification is ever matched.
        /// </summary>
        private ILoadCycle _loadCycle;

        /// <summary>Characteristic data changed (N_LoadCharacteristicDataChanged), editor units changed (N_LoadCycleTableUnitsChanged).</summary>
        private readonly HashSet<int> _loadCycleNotifications =
            [(int)ESimNotifications.N_LoadCharacteristicDataChanged, (int)ESimNotifications.N_LoadCycleTableUnitsChanged];

        /// <summary>
        /// Raised only after the named property has been read again, so a handler reads the new
        /// value.
        /// </summary>
        public event EventHandler<string> ControllerDataChanged;

        public LoadCharacteristicEditorController(ILoadAdapter loadAdapter, IChangeObserver changeObserver)
        {
            _loadAdapter = loadAdapter;
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// Null before Initialize and whenever the cycle holds no characteristic data.
        /// </summary>
        public LoadCharacteristicData LoadCharacteristicData { get; private set; }

        public LoadCharacteristicEditorUnits EditorUnits { get; private set; }

        /// <summary>
        /// Data and units are read before registering, so both properties are filled before the
        /// first notification can arrive. Without a cycle nothing is read or registered.
        /// </summary>
        public void Initialize()
        {
            _loadCycle = _loadAdapter.GetLoadGroup()?.GetLoadCycle();
            if (_loadCycle == null)
            {
                return;
            }

            ReadData();
            ReadUnits();
            _changeObserver.Register(this, _loadCycle.Id, _loadCycleNotifications);
        }

        public void Deinitialize()
        {
            // Only the registrations are dropped; _loadCycle and the last read values stay as they
            // are.
            _changeObserver.UnRegisterAll(this);
        }

        public void SaveLoadCharacteristicData(LoadCharacteristicData data)
        {
            // Does not set LoadCharacteristicData itself. That property changes only when the
            // cycle reports N_LoadCharacteristicDataChanged, which Notify handles by reading the
            // data again.
            _loadCycle?.SetLoadCharacteristicEditorData(data);
        }

        public void SaveTableUnits(LoadCharacteristicEditorUnits units)
        {
            _loadCycle?.SetLoadCharacteristicTableUnits(units);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            var ids = notifications.FirstOrDefault(n => n.ObjectId == _loadCycle?.Id)?.GetNotificationIds();
            if (ids == null)
            {
                return;
            }

            // The two checks are independent. A batch that holds both ids reads and reports the
            // data first, then the units, so handlers get two events.
            if (ids.Contains((int)ESimNotifications.N_LoadCharacteristicDataChanged))
            {
                ReadData();
                ControllerDataChanged?.Invoke(this, nameof(LoadCharacteristicData));
            }

            if (ids.Contains((int)ESimNotifications.N_LoadCycleTableUnitsChanged))
            {
                ReadUnits();
                ControllerDataChanged?.Invoke(this, nameof(EditorUnits));
            }
        }

        private void ReadData()
        {
            // A false result yields null instead of whatever the out parameter holds.
            LoadCharacteristicData = _loadCycle.TryGetLoadCharacteristicData(out var data) ? data : null;
        }

        private void ReadUnits()
        {
            EditorUnits = _loadCycle.GetLoadCharacteristicEditorUnits();
        }

        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
