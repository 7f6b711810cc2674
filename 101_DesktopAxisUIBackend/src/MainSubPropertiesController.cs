namespace Desktop.Axis.UI.Backend
{
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Shared.Load.Infrastructure.Adapter.Interfaces;
    using Desktop.Common.UI.Backend.Controller;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Siemens.Sizer.Significance;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Handles Main/Sub selection and related load distribution settings.
    /// </summary>
    public class MainSubPropertiesController : IController, IChangeNotifiable
    {
        /// <summary>
        /// Only these three ids are registered for this axis; add an id here before handling it in
        /// Notify.
        /// </summary>
        private readonly HashSet<int> _notifications = [(int)NotificationIds.IsMainSub, (int)NotificationIds.LoadDistributionOfMovingLoad, (int)NotificationIds.TensionTorque];

        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Gets a value indicating whether the Main/Sub selection is active.
        /// </summary>
        public bool IsMainSubSelected { get; private set; }

        /// <summary>
        /// Gets the load distribution value for moving load.
        /// </summary>
        public SZDouble LoadDistributionOfMovingLoad { get; private set; }

        /// <summary>
        /// Gets the tension torque value.
        /// </summary>
        public SZDouble TensionTorque { get; private set; }

        /// <summary>
        /// Occurs when the Main/Sub selection changes.
        /// </summary>
        public event EventHandler? MainSubSelectionChanged;

        /// <summary>
        /// Occurs when the load distribution of moving load changes.
        /// </summary>
        public event EventHandler? LoadDistributionOfMovingLoadChanged;

        /// <summary>
        /// Occurs when the tension torque changes.
        /// </summary>
        public event EventHandler? TensionTorqueChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainSubPropertiesController"/> class.
        /// </summary>
        /// <param name="axis">The axis instance.</param>
        /// <param name="changeObserver">The change observer.</param>
        public MainSubPropertiesController(IAxis axis, IChangeObserver changeObserver)
        {
            _axis = axis;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        public void Initialize()
        {
            // Registration precedes the initial reads so no change after Initialize is missed.
            _changeObserver.Register(this, _axis.Id, _notifications);

            // All three values are read once at start so the properties match the axis before any
            // notification.
            OnMainSubSelectionChanged();
            OnLoadDistributionOfMovingLoadChanged();
            OnTensionTorqueChanged();
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
            // Removes every registration of this controller; Initialize must run again to receive
            // changes.
            _changeObserver.UnRegisterAll(this);
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the first entry for this axis is used; with no match notificationIds is null
            // and no handler runs.
            var notificationIds = notifications.FirstOrDefault(x => x.ObjectId == _axis.Id)?.GetNotificationIds();

            if (notificationIds?.Contains((int)NotificationIds.IsMainSub) == true)
            {
                OnMainSubSelectionChanged();
            }

            if (notificationIds?.Contains((int)NotificationIds.LoadDistributionOfMovingLoad) == true)
            {
                OnLoadDistributionOfMovingLoadChanged();
            }

            if (notificationIds?.Contains((int)NotificationIds.TensionTorque) == true)
            {
                OnTensionTorqueChanged();
            }
        }

        private void OnMainSubSelectionChanged()
        {
            IsMainSubSelected = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).IsMainSub();
            MainSubSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnLoadDistributionOfMovingLoadChanged()
        {
            LoadDistributionOfMovingLoad = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetLoadDistributionOfMovingLoad();
            LoadDistributionOfMovingLoadChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnTensionTorqueChanged()
        {
            TensionTorque = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetTensionTorque();
            TensionTorqueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the Main/Sub selection state and related parameters.
        /// </summary>
        /// <param name="isMainSubSelected">True if Main/Sub is selected; otherwise false.</param>
        /// <param name="loadDistributionOfMovingLoad">The load distribution value for moving load.</param>
        /// <param name="tensionTorque">The tension torque value.</param>
        public void SetMainSubSelection(bool isMainSubSelected, SZDouble loadDistributionOfMovingLoad, SZDouble tensionTorque)
        {
            // When the selection is unchanged, the moving-load distribution and tension torque
            // arguments are ignored; use their own setters instead.
            if (IsMainSubSelected == isMainSubSelected)
            {
                return;
            }

            // The property is not updated here; it follows once the axis raises IsMainSub and the
            // value is read back.
            _axis.GetLoadDistributionSettings().SetMainSubSelection(isMainSubSelected, loadDistributionOfMovingLoad, tensionTorque);
        }

        /// <summary>
        /// Sets the load distribution of moving load.
        /// </summary>
        /// <param name="loadDistributionOfMovingLoad">The load distribution value for moving load.</param>
        public void SetLoadDistributionOfMovingLoad(SZDouble loadDistributionOfMovingLoad)
        {
            // Equal values cause no write and no change notification.
            if (LoadDistributionOfMovingLoad.Equals(loadDistributionOfMovingLoad))
            {
                return;
            }
            _axis.GetLoadDistributionSettings().SetLoadDistributionOfMovingLoad(loadDistributionOfMovingLoad);
        }

        /// <summary>
        /// Sets the tension torque.
        /// </summary>
        /// <param name="tensionTorque">The tension torque value.</param>
        public void SetTensionTorque(SZDouble tensionTorque)
        {
            // Equal values cause no write and no change notification.
            if (TensionTorque.Equals(tensionTorque))
            {
                return;
            }
            _axis.GetLoadDistributionSettings().SetTensionTorque(tensionTorque);
        }

        /// <summary>
        /// Gets the main axis ID.
        /// </summary>
        /// <returns>The axis ID.</returns>
        public string GetMainAxisId()
        {
            return _axis.Id;
        }
    }
}
