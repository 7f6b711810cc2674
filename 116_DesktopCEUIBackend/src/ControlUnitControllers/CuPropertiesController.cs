/*
 * Keeps the series name of the currently selected control unit available as ProductFamily and
 * raises ProductFamilyChanged each time that value is reloaded. Initialize registers with the
 * change observer for series-change notifications on the control unit and loads the value at once.
 * Every later notification reloads it the same way, until Deinitialize unregisters.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class CuPropertiesController : IController, IChangeNotifiable
    {
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IDBAdapterForControlElectronics _db;
        private readonly IChangeObserver _changeObserver;

        private readonly HashSet<int> _controlUnitNotifications;

        public CuPropertiesController(IControlUnitAdapter controlUnit, IDBAdapterForControlElectronics dbAdapterForControlElectronics,  IChangeObserver changeObserver)
        {
            _controlUnit = controlUnit;
            _db = dbAdapterForControlElectronics;
            _changeObserver = changeObserver;
            // Only the series-changed id is subscribed, so Notify can reload without inspecting
            // the notification set.
            _controlUnitNotifications = new HashSet<int>{ (int)Shared.CE.DomainModel.Notification.ControlUnitNotificationId.DmSeriesChanged};
        }

        public event EventHandler? ProductFamilyChanged;

        public string? ProductFamily { get; private set; }

        public void Initialize()
        {
            _changeObserver.Register(this, _controlUnit.Id, _controlUnitNotifications);
            UpdateProductFamilyInfomartions();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegister(this, _controlUnit.Id);
        }

        private void UpdateProductFamilyInfomartions()
        {
            // Looks up the selected control unit id, not _controlUnit.Id, which is used only for
            // registration; a missing record leaves ProductFamily null.
            var cuData = _db.GetControlUnitDataById(_controlUnit.GetSelectedControlUnitId());
            ProductFamily = cuData?.SeriesName;
            // Raised on every reload, even when the value is unchanged or null.
            ProductFamilyChanged?.Invoke(this, EventArgs.Empty);
        }
        
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            UpdateProductFamilyInfomartions();
        }
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
