/*
 * Produces the suitability rows for one control unit and tells the UI when they may have changed.
 * Initialize registers with the change observer for this unit's id and the notification ids in
 * _controlUnitNotifications. Notify keeps only the container for this unit and raises
 * SuitabilityStateChanged when one of those ids occurred. Deinitialize removes every registration.
 * Listeners then read SuitabiltyCollection, which is rebuilt on each read from the adapter's
 * current utilization and validation data. The utilization and encoder rows are always present,
 * the compatibility row depends on a feature toggle, and each remaining row appears only when its
 * validation flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;

using Shared.CE.DomainModel.Validation;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.UI.Backend.Suitability;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    /// <summary>
    /// Controller class for handling the control unit's suitability. 
    /// </summary>
    public sealed class ControlUnitSuitabilityController : IControlUnitSuitabilityController, IChangeNotifiable
    {
        private readonly IControlUnitAdapter _cu;
        private readonly ISuitabilityDetailFactory _detailFactory;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IFeatureToggleState _featureToggleState;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// The same set is used to register and to filter incoming notifications, so both stay in
        /// step.
        /// </summary>
        private readonly HashSet<int> _controlUnitNotifications = new HashSet<int>() { 90106 };
        /// <summary>
        /// Nothing is cached; each read calls the adapter again and returns a new list.
        /// </summary>
        public IList<SuitabilityDetail> SuitabiltyCollection => GetSuitabiltyCollection();

        public event EventHandler SuitabilityStateChanged;

        /// <summary>
        /// Constructor for <see cref="ControlUnitSuitabilityController"/>. 
        /// </summary>
        /// <param name="changeObserver">Instance of <see cref="IChangeObserver"/></param>
        /// <param name="cu">The <see cref="IControlUnitAdapter"/>.</param>
        /// <param name="detailFactory">An instance of <see cref="ISuitabilityDetailFactory"/></param>
        /// <param name="sizerGlobalization">An instance of <see cref="ISizerGlobalization"/></param>
        /// <param name="featureToggleState">An instance of <see cref="IFeatureToggleState"/></param>
        public ControlUnitSuitabilityController(IChangeObserver changeObserver, IControlUnitAdapter cu, ISuitabilityDetailFactory detailFactory, ISizerGlobalization sizerGlobalization, IFeatureToggleState featureToggleState)
        {
            _cu = cu;
            _changeObserver = changeObserver;
            _detailFactory = detailFactory;
            _sizerGlobalization = sizerGlobalization;
            _featureToggleState = featureToggleState;
        }

        public void Initialize()
        {
            // Must run before notifications can arrive; registration is tied to _cu.Id.
            _changeObserver.Register(this, _cu.Id, _controlUnitNotifications);
        }

        public void Deinitialize()
        {
            // Removes every registration of this instance, not only the one made in Initialize.
            _changeObserver.UnRegisterAll(this);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Notifications for other objects are ignored; only the container whose ObjectId
            // equals this unit's id is handled.
            HandleControlUnitChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _cu.Id));
        }

        private void HandleControlUnitChanges(OccurredNotifications occurredNotifications)
        {
            // The event fires only if at least one occurred id is in the watched set; unrelated
            // changes to the same unit are dropped.
            if (!occurredNotifications.GetNotificationIds().Intersect(_controlUnitNotifications).Any())
                return;

            SuitabilityStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private List<SuitabilityDetail> GetSuitabiltyCollection()
        {
            var utilization = _cu.GetUtilization();
            DetailStatus utilizationStatus = GetUtilizationStatus(utilization);

            AssignmentValidationData assignmentValidation = _cu.GetAssignmentValidationData();
            TerminalModuleValidationData terminalModuleValidation = _cu.GetTerminalModuleValidationData();
            CoupledDrivesValidationData coupledDrivesValidation = _cu.GetCoupledDrivesValidationData();

            // Utilization is formatted with the current culture to at most two decimals against a
            // limit of "100" with unit "%". For example, 87.456 shows as "87.46" in an English
            // culture and "87,46" in German. A null utilization formats as an empty string.
            var details = new List<SuitabilityDetail>
            {
                _detailFactory.CreateDetail("ID_CU_Suitability_Utilization", 
                    string.Format(_sizerGlobalization.GetCurrentCulture(), "{0:0.##}", utilization),
                    "100",
                    "%",
                    utilizationStatus)
            };

            // A single row covers either terminal-module error flag.
            if (terminalModuleValidation.Flags.InvalidTerminalModuleError || terminalModuleValidation.Flags.Unsupported828dCombiTerminalModuleError)
                details.Add(_detailFactory.CreateDetail("ID_CU_Suitability_SupportedTerminalModules", DetailStatus.Error));

            // Both parts are nullable; the row below passes null text for a missing value.
            var encoders = (assignmentValidation.Values.EncoderCountLimit, assignmentValidation.Values.EncoderCount);
            DetailStatus encoderStatus = GetEncoderStatus(assignmentValidation.Flags, encoders);
            // Added every time; its status is Unknown whenever either count is missing.
            details.Add(_detailFactory.CreateDetail("ID_CU_Suitability_MaxEncoderCount", encoders.EncoderCount?.ToString(), encoders.EncoderCountLimit?.ToString(), string.Empty, encoderStatus));

            // Appears only when the EnableCU3203 toggle is on.
            if (_featureToggleState.EnableCU3203)
                details.Add(_detailFactory.CreateDetail(
                    "Sizer_ID_ControlUnitCompatibility_Suitability_Description",
                    GetCompatibilityStatus(assignmentValidation)));

            if (assignmentValidation.Flags.CombiNotSupportedError)
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_Suitability_CombiNotSupported", DetailStatus.Error));

            if (assignmentValidation.Flags.Combi828DMaxDQHubCountExceededError)
            {
                var driveCliqHubCount = assignmentValidation.Values.DriveCliqHubCount;
                var driveCliqHubCountLimit = assignmentValidation.Values.DriveCliqHubCountLimit;
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_Suitability_MaxDQHubCountOnCombiExceeded", driveCliqHubCount, driveCliqHubCountLimit, DetailStatus.Error));
            }

            if (assignmentValidation.Flags.MaxHighPerformanceAxisPerCUExceededError)
            {
                // A missing limit is shown as 0. The axis count is recomputed from axis containers
                // with High performance level, not taken from the validation values.
                var highPerformanceLimit = assignmentValidation.Values.HighPerformanceAxisLimitPerCu ?? 0;
                var highPerformanceAxisCount = _cu.GetAxisPropertyContainers().Count(axis => axis.Performance.Level == PerformanceLevel.High);
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_HighPerformanceAxisPerCU_Description", highPerformanceAxisCount, highPerformanceLimit, DetailStatus.Error));
            }

            if (assignmentValidation.Flags.ParallelLineModuleSinumerikSupportError)
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport", DetailStatus.Error));

            // The only row added with Warning status; the other conditional rows are errors.
            if (coupledDrivesValidation.Flags.CoupledDrivesCountLimitWarning)
            {
                var coupledDriveCount = coupledDrivesValidation.Values.CoupledDrivesCount;
                var maxCoupledDriveCount = coupledDrivesValidation.Values.CoupledDrivesCountLimit;
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_Suitability_CoupledDrivesCountLimit", coupledDriveCount, maxCoupledDriveCount, DetailStatus.Warning));
            }

            if (coupledDrivesValidation.Flags.GantryUnsupportedAxisTypeError)
                details.Add(_detailFactory.CreateDetail("Sizer_ID_CU_Suitability_GantryUnsupportedAxisType", DetailStatus.Error));

            // Rows keep the order in which they were added.
            return details;
        }

        private DetailStatus GetCompatibilityStatus(AssignmentValidationData assignmentValidation)
        {
            // With no axes and no line modules the status is Unknown, even when the
            // incompatibility flag is set.
            if (_cu.GetAxisPropertyContainers().Count() + _cu.GetLineModulePropertyContainers().Count() == 0)
                return DetailStatus.Unknown;

            if (assignmentValidation.Flags.IncompatibleConverterError)
                return DetailStatus.Error;

            return DetailStatus.Ok;
        }

        private static DetailStatus GetEncoderStatus(AssignmentValidationFlags validationFlags, (int? EncoderCountLimit, int? EncoderCount) encoders)
        {
            // Whether the count exceeds the limit is not compared here; the validation flag
            // decides. For example, a limit of 6, a count of 8 and the flag set gives Error, while
            // the same numbers without the flag give Ok.
            if (!encoders.EncoderCountLimit.HasValue || !encoders.EncoderCount.HasValue)
                return DetailStatus.Unknown;

            if (!validationFlags.MaxEncoderCountError)
                return DetailStatus.Ok;

            return DetailStatus.Error;
        }

        private DetailStatus GetUtilizationStatus(double? utilization)
        {
            if (!utilization.HasValue)
            {
                return DetailStatus.Unknown;
            }

            // Strictly greater: 100 stays Ok, 100.01 is Error.
            if (utilization > 100)
            {
                return DetailStatus.Error;
            }

            return DetailStatus.Ok;
        }
    }
}
