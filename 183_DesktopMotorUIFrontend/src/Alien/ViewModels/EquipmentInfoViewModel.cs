/*
 * Exposes the equipment identifier info of an alien motor for binding and re-reads it whenever the
 * change observer reports a registered notification for that motor. With a null motor, Info stays
 * null and the instance never registers.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Cyravex.Plugin.UI;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using System.Collections.Generic;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    public class EquipmentInfoViewModel : BindableBase, IViewModel, IChangeNotifiable
    {
        private EquipmentIdentifierInfo _info;

        public IReadOnlyAlienMotor Motor { get; }

        public IChangeObserver ChangeObserver { get; }

        public EquipmentIdentifierInfo Info
        {
            get => _info;
            private set => SetProperty(ref _info, value);
        }

        public EquipmentInfoViewModel(IReadOnlyAlienMotor motor, IChangeObserver changeObserver)
        {
            Motor = motor;
            ChangeObserver = changeObserver;
            Info = Motor?.GetEquipmentIdentifierInfo();
        }

        public void Initialize()
        {
            if (Motor != null)
            {
                // The registration is keyed by Motor.Id, and Deinitialize unregisters with the
                // same id.
                ChangeObserver.Register(this, Motor.Id, _notifications);
            }
        }

        public void Deinitialize()
        {
            if (Motor != null)
            {
                ChangeObserver.UnRegister(this, Motor.Id);
            }
        }

        /// <summary>
        /// Notification ids passed to the observer at registration.
        /// </summary>
        private readonly HashSet<int> _notifications = new HashSet<int>
        {
            10010
        };

        /// <summary>
        /// Ignores which notifications arrived and re-reads the whole info; SetProperty raises
        /// PropertyChanged only when the new value differs by Equals.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            Info = Motor?.GetEquipmentIdentifierInfo();
        }
    }
}
