/*
 * Keeps a cached Transmission for the UI in step with the transmission adapter. Initialize
 * registers for one notification id on the adapter's id and pulls the current transmission. Each
 * matching notification re-reads it and assigns it through GearData, which raises GearDataChanged,
 * but only when the value differs by Equals. SaveGearData writes to both the cache and the adapter
 * without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Backend.MechanicalSystems
{
    public class GearController : IController, IChangeNotifiable
    {
        private readonly ITransmission _adapter;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Starts as an empty Transmission, so the lazy adapter read in GetGearData only happens
        /// after null has been stored, for example by SaveGearData(null).
        /// </summary>
        private Transmission _gearData;
        public event EventHandler GearDataChanged;

        protected Transmission GearData
        {
            get
            {
                return _gearData;
            }

            set
            {
                _gearData = value;
                // The setter raises the event on every assignment, even for an equal value;
                // OnTransmissionHaveChanged makes that comparison before it assigns.
                GearDataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private readonly HashSet<int> _loadGroupNotifications = new HashSet<int>()
        {
            60130,
        };

        public GearController(ITransmission adapter, IChangeObserver changeObserver)
        {
            _adapter = adapter;
            _changeObserver = changeObserver;
            _gearData = new Transmission();
        }

        public void Initialize()
        {
            _changeObserver.Register(this, _adapter.Id, _loadGroupNotifications);
            // The first sync runs here, so GearDataChanged fires during Initialize when the
            // adapter's transmission differs from the empty starting value.
            HandleChangeOrCreated();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
        }

        public Transmission GetGearData()
        {
            if (_gearData == null)
            {
                // The out argument writes straight into the cache field; with a null adapter the
                // cache stays null.
                _adapter?.TryGetTransmission(out _gearData);
            }

            return _gearData;
        }

        public void SaveGearData(Transmission data)
        {
            // Bypasses the GearData setter, so no GearDataChanged is raised. A later notification
            // that reads the same value back finds it equal and stays silent.
            _gearData = data;
            _adapter?.TrySetTransmission(_gearData);
        }

        private void HandleChangeOrCreated()
        {
            OnTransmissionHaveChanged();
        }

        private void OnTransmissionHaveChanged()
        {
            // object.Equals handles null on either side and otherwise defers to the Transmission's
            // own Equals. A failed TryGetTransmission leaves the cache untouched.
            if (_adapter.TryGetTransmission(out Transmission data)
                && !Equals(data, GearData))
            {
                GearData = data;
            }
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleLoadGroupNotifications(notifications.FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _adapter.Id));
        }

        private void HandleLoadGroupNotifications(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            // One notification from the registered set is enough to trigger a re-read; which id
            // matched is not used.
            Notification notification = occurredNotifications.GetNotifications().FirstOrDefault(notification => _loadGroupNotifications.Contains(notification.NotificationId));
            if (notification != null)
            {
                OnTransmissionHaveChanged();
            }
        }

        Type IChangeNotifiable.GetType() => GetType();
    }
}
