namespace Desktop.Axis.UI.Backend
{
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Backend.Controller;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Load.Infrastructure.Adapter.Interfaces;
    using Siemens.Sizer.Significance;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Handles load distribution settings including gantry, main/sub, and group drive configurations.
    /// </summary>
    /// <remarks>
    /// Initializes a new instance of the <see cref="LoadDistributionController"/> class.
    /// </remarks>
    /// <param name="axis">The axis instance.</param>
    public class LoadDistributionController(IAxis axis, IChangeObserver changeObserver) : IController, IChangeNotifiable
    {
        /// <summary>
        /// Any of these ids raises AnyPortfolioSettingChanged without reading a value; listeners
        /// fetch what they need.
        /// </summary>
        private readonly HashSet<int> _portfolioNotifications =
        [
            20112,
        ];

        /// <summary>
        /// Gantry, group drive, motor count and max distribution have handlers below; the main/sub
        /// moving load and tension torque ids are registered but not handled in this class.
        /// </summary>
        private readonly HashSet<int> _loadDistributionNotifications =
        [
            (int)NotificationIds.IsGantrySelected,
            60600,
            (int)NotificationIds.NumberOfMotors,
            (int)NotificationIds.MaxLoadDistribution,
            (int)NotificationIds.IsMainSub,
            (int)NotificationIds.LoadDistributionOfMovingLoad,
            (int)NotificationIds.TensionTorque,
        ];

        /// <summary>
        /// Any of these load ids raises LoadChanged with a fresh missing-load flag.
        /// </summary>
        private readonly HashSet<int> _loadNotifications =
        [
            60001,
            60002,
            60003
        ];

        private readonly IAxis _axis = axis;

        /// <summary>
        /// Gets a value indicating whether the gantry is selected.
        /// </summary>
        public bool IsGantrySelected { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the main/sub configuration is selected.
        /// </summary>
        public bool IsMainSubSelected { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the group drive configuration is selected.
        /// </summary>
        public bool IsGroupDriveSelected { get; private set; }

        /// <summary>
        /// Gets the number of motors.
        /// </summary>
        public int NumberOfMotors { get; private set; }

        /// <summary>
        /// Gets the maximum load distribution.
        /// </summary>
        public SZDouble MaxLoadDistribution { get; private set; }

        /// <summary>
        /// Occurs when the gantry selection changes.
        /// </summary>
        public event EventHandler? GantrySelectionChanged;

        /// <summary>
        /// Occurs when the main/sub selection changes.
        /// </summary>
        public event EventHandler? MainSubSelectionChanged;

        /// <summary>
        /// Occurs when the group drive selection changes.
        /// </summary>
        public event EventHandler? GroupDriveSelectionChanged;

        /// <summary>
        /// Occurs when the number of motors changes.
        /// </summary>
        public event EventHandler? NumberOfMotorsChanged;

        /// <summary>
        /// Occurs when the maximum load distribution changes.
        /// </summary>
        public event EventHandler? MaxLoadDistributionChanged;

        /// <summary>
        /// Occurs when any portfolio setting changes.
        /// </summary>
        public event EventHandler? AnyPortfolioSettingChanged;

        /// <summary>
        /// Occurs when the load changes. The event argument indicates whether the load is missing (true) or present (false).
        /// </summary>
        public event EventHandler<bool>? LoadChanged;

        /// <inheritdoc/>
        public void Initialize()
        {
            // The three sets are merged into one registration because the observer is called once
            // per controller.
            var notificationIds = _loadNotifications.Concat(_loadDistributionNotifications).Concat(_portfolioNotifications).ToHashSet();
            changeObserver.Register(this, axis.Id, notificationIds);

            // Each value is read once at start so properties and listeners match the axis before
            // the first notification.
            OnGantrySelectionChanged();
            OnMainSubSelectionChanged();
            OnGroupDriveSelectionChanged();
            OnNumberOfMotorsChanged();
            OnMaxLoadDistributionChanged();
            // Listeners get true when Load4Dimensioning is null, that is, no load is present for
            // sizing.
            OnLoadChanged();
        }

        private void OnLoadChanged()
        {
            // The event argument is true when the load is missing and false when present.
            LoadChanged?.Invoke(this, ((IReadOnlyLoadAdapter)_axis.GetLoadAdapter()).Load4Dimensioning == null);
        }

        /// <inheritdoc/>
        public void Deinitialize()
        {
            // Removes every registration of this controller; Initialize must run again before
            // notifications resume.
            changeObserver.UnRegisterAll(this);
        }

        /// <inheritdoc/>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // All entries for this axis are merged, unlike the first-match lookup in the other
            // controllers, so ids split over several entries are all seen; an empty set means
            // nothing fires.
            var notificationIds = notifications
                .Where(x => x.ObjectId == _axis.Id)
                .SelectMany(x => x.GetNotificationIds())
                .ToHashSet();

            // Portfolio, load and distribution handling are independent, so one notification set
            // can trigger all three.
            if (notificationIds.Overlaps(_portfolioNotifications))
            {
                AnyPortfolioSettingChanged?.Invoke(this, EventArgs.Empty);
            }

            if (notificationIds.Overlaps(_loadNotifications))
            {
                // only notify load changes, let axis decide what to do with the change
                OnLoadChanged();
            }

            HandleLoadDistributionNotifications(notificationIds);
        }

        /// <summary>
        /// Each flag is checked separately, so several settings changed together each raise their
        /// own event in this fixed order.
        /// </summary>
        private void HandleLoadDistributionNotifications(IReadOnlySet<int> notificationIds)
        {
            if (notificationIds.Contains((int)NotificationIds.IsGantrySelected))
            {
                OnGantrySelectionChanged();
            }

            if (notificationIds.Contains((int)NotificationIds.IsMainSub))
            {
                OnMainSubSelectionChanged();
            }

            if (notificationIds.Contains(60600))
            {
                OnGroupDriveSelectionChanged();
            }

            if (notificationIds.Contains((int)NotificationIds.NumberOfMotors))
            {
                OnNumberOfMotorsChanged();
            }

            if (notificationIds.Contains((int)NotificationIds.MaxLoadDistribution))
            {
                OnMaxLoadDistributionChanged();
            }
        }

        private void OnGantrySelectionChanged()
        {
            IsGantrySelected = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).IsGantry();
            GantrySelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMainSubSelectionChanged()
        {
            IsMainSubSelected = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).IsMainSub();
            MainSubSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnGroupDriveSelectionChanged()
        {
            IsGroupDriveSelected = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetGroupDriveSelection();
            GroupDriveSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnNumberOfMotorsChanged()
        {
            NumberOfMotors = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetNumberOfMotors();
            NumberOfMotorsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMaxLoadDistributionChanged()
        {
            MaxLoadDistribution = ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetMaxLoadDistribution();
            MaxLoadDistributionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the gantry selection state and related parameters.
        /// </summary>
        /// <param name="isGantrySelected">True if gantry is selected; otherwise false.</param>
        /// <param name="loadDistributionOfAsymmetricPayload">The load distribution value for asymmetric payloads.</param>
        public void SetGantrySelection(bool isGantrySelected, SZDouble loadDistributionOfAsymmetricPayload)
        {
            // The write is skipped when the selection is unchanged, so the payload distribution
            // passed with it is dropped too.
            if (IsGantrySelected == isGantrySelected)
            {
                return;
            }

            _axis.GetLoadDistributionSettings().SetGantrySelection(isGantrySelected, loadDistributionOfAsymmetricPayload);
        }

        /// <summary>
        /// Sets the main/sub selection state and related parameters.
        /// </summary>
        /// <param name="isMainSubSelected">True if main/sub is selected; otherwise false.</param>
        /// <param name="loadDistributionOfMovingLoad">The load distribution value for moving loads.</param>
        /// <param name="tensionTorque">The tension torque value.</param>
        public void SetMainSubSelection(bool isMainSubSelected, SZDouble loadDistributionOfMovingLoad, SZDouble tensionTorque)
        {
            // With an unchanged selection the moving-load distribution and tension torque
            // arguments are not written.
            if (IsMainSubSelected == isMainSubSelected)
            {
                return;
            }

            _axis.GetLoadDistributionSettings().SetMainSubSelection(isMainSubSelected, loadDistributionOfMovingLoad, tensionTorque);
        }

        /// <summary>
        /// Sets the group drive selection and related parameters.
        /// </summary>
        /// <param name="isGroupDriveSelected">True if group drive is selected; otherwise false.</param>
        /// <param name="numberOfMotors">The number of motors.</param>
        /// <param name="maxLoadDistribution">The maximum load distribution value per unit for one motor per axis.</param>
        public void SetGroupDriveSelection(bool isGroupDriveSelected, int numberOfMotors, SZDouble maxLoadDistribution)
        {
            // With an unchanged selection the motor count and max distribution are not written;
            // use SetNumberOfMotors or SetMaxLoadDistribution then.
            if (IsGroupDriveSelected == isGroupDriveSelected)
            {
                return;
            }

            _axis.GetLoadDistributionSettings().SetGroupDriveSelection(isGroupDriveSelected, numberOfMotors, maxLoadDistribution);
        }

        /// <summary>
        /// Sets the number of motors for parallel group drive along with the associated max number of motors.
        /// </summary>
        /// <param name="numberOfMotors">The number of motors.</param>
        /// <param name="maxLoadDistribution">The max load distribution value.</param>
        public void SetNumberOfMotors(int numberOfMotors, SZDouble maxLoadDistribution)
        {
            // An unchanged motor count also drops the max distribution passed with it.
            if (NumberOfMotors.Equals(numberOfMotors))
            {
                return;
            }

            // The property is not set here; it changes only after the axis notifies NumberOfMotors
            // and the value is read back.
            _axis.GetLoadDistributionSettings().SetNumberOfMotors(numberOfMotors, maxLoadDistribution);
        }

        /// <summary>
        /// Sets the max load distribution.
        /// </summary>
        /// <param name="maxLoadDistribution">The max load distribution value.</param>
        public void SetMaxLoadDistribution(SZDouble maxLoadDistribution)
        {
            // Equal values cause no write and so no change notification from the axis.
            if (MaxLoadDistribution.Equals(maxLoadDistribution))
            {
                return;
            }

            _axis.GetLoadDistributionSettings().SetMaxLoadDistribution(maxLoadDistribution);
        }

        /// <summary>
        /// Gets the gantry group ID.
        /// </summary>
        /// <returns>The Gantry group ID.</returns>
        public string GetGantryGroupId()
        {
            return ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetGantryGroupId();
        }

        /// <summary>
        /// Gets the Main/Sub group ID.
        /// </summary>
        /// <returns>The Main/Sub group ID.</returns>
        public string GetMainSubGroupId()
        {
            return ((IReadOnlyLoadDistributionSettings)_axis.GetLoadDistributionSettings()).GetMainSubGroupId();
        }
    }
}
