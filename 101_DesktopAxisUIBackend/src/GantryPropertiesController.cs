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
    /// Handles gantry selection and asymmetric load distribution settings.
    /// </summary>
    public class GantryPropertiesController : IController, IChangeNotifiable
    {
        /// <summary>
        /// Only these two ids are registered for this axis, so Notify never sees other changes; add
        /// an id here before handling it below.
        /// </summary>
        private readonly HashSet<int> _notifications = [(int)NotificationIds.IsGantrySelected, (int)NotificationIds.LoadDistributionOfAsymmetricPayload];

        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Gets a value indicating whether the gantry is selected.
        /// </summary>
        public bool IsGantrySelected { get; private set; }

        /// <summary>
        /// Gets the load distribution value for asymmetric payloads.
        /// </summary>
        public SZDouble LoadDistributionOfAsymmetricPayload { get; private set; }

        /// <summary>
        /// Occurs when the gantry selection changes.
        /// </summary>
        public event EventHandler? GantrySelectionChanged;

        /// <summary>
        /// Occurs when the load distribution of asymmetric payload changes.
        /// </summary>
        public event EventHandler? LoadDistributionOfAsymmetricPayloadChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="GantryPropertiesController"/> class.
        /// </summary>
        /// <param name="axis">The axis instance.</param>
        /// <param name="changeObserver">The change observer.</param>
        public GantryPropertiesController(IAxis axis, IChangeObserver changeObserver)
        {
            _axis = axis;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        public void Initialize()
        {
            // Registration comes before the initial reads so a change made right after Initialize
            // is still delivered.
            _changeObserver.Register(this, _axis.Id, _notifications);

            // Both values are read once at start so the properties and listeners match the axis
            // before any notification arrives.
            OnGantrySelectionChanged();
            OnLoadDistributionOfAsymmetricPayloadChanged();
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
            // Removes every registration of this controller, so Initialize must run again before
            // notifications resume.
            _changeObserver.UnRegisterAll(this);
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the first entry for this axis is used; when none matches, notificationIds is
            // null and both checks below are false.
            var notificationIds = notifications.FirstOrDefault(x => x.ObjectId == _axis.Id)?.GetNotificationIds();

            if (notificationIds?.Contains((int)NotificationIds.IsGantrySelected) == true)
            {
                OnGantrySelectionChanged();
            }

            if (notificationIds?.Contains((int)NotificationIds.LoadDistributionOfAsymmetricPayload) == true)
            {
                OnLoadDistributionOfAsymmetricPayloadChanged();
            }
        }

        private void OnGantrySelectionChanged()
        {
            // The settings are read again on every change rather than cached, so the property
            // always reflects the axis after the write.
            IsGantrySelected = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).IsGantry();
            GantrySelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnLoadDistributionOfAsymmetricPayloadChanged()
        {
            LoadDistributionOfAsymmetricPayload = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetLoadDistributionOfAsymmetricPayload();
            LoadDistributionOfAsymmetricPayloadChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the gantry selection state and related parameters.
        /// </summary>
        /// <param name="isGantrySelected">True if gantry is selected; otherwise false.</param>
        /// <param name="loadDistributionOfAsymmetricPayload">The load distribution value for asymmetric payloads.</param>
        public void SetGantrySelection(bool isGantrySelected, SZDouble loadDistributionOfAsymmetricPayload)
        {
            // The write is skipped when the selection is unchanged, so a new payload distribution
            // passed with the same selection is dropped; use
            // SetLoadDistributionOfAsymmetricPayload for that.
            if (IsGantrySelected == isGantrySelected)
            {
                return;
            }

            // The property is not updated here; it changes only when the axis raises
            // IsGantrySelected and Notify reads it back.
            _axis.GetLoadDistributionSettings().SetGantrySelection(isGantrySelected, loadDistributionOfAsymmetricPayload);
        }

        /// <summary>
        /// Gets the leading axis ID.
        /// </summary>
        /// <returns>The axis ID.</returns>
        public string GetLeadingAxisId()
        {
            return _axis.Id;
        }

        /// <summary>
        /// Sets the load distribution of asymmetric payload.
        /// </summary>
        /// <param name="loadDistributionOfAsymmetricPayload">The load distribution value for asymmetric payloads.</param>
        public void SetLoadDistributionOfAsymmetricPayload(SZDouble loadDistributionOfAsymmetricPayload)
        {
            // Equal values cause no write, so no change notification comes back from the axis.
            if (LoadDistributionOfAsymmetricPayload.Equals(loadDistributionOfAsymmetricPayload))
            {
                return;
            }

            _axis.GetLoadDistributionSettings().SetLoadDistributionOfAsymmetricPayload(loadDistributionOfAsymmetricPayload);
        }
    }
}
