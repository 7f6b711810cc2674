/*
 * Drives the summary status icons of a dimensioning result from a controller's sum-state
 * information. Initialize subscribes to the controller's change event before initializing the
 * controller; Deinitialize undoes both in reverse. Between those calls, each change runs one
 * handler that resets the indicators and sets them again from the current state. The detail icon
 * comes from one of two helpers, one for linear motors and one for motors with gearbox. Both
 * replace missing nullable statuses with Irrelevant before asking the image provider for an icon
 * id. Properties use SetProperty, so bindings are notified only when a value actually changes.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Common.Infrastructure.Globalization;
using Cyravex.Plugin.UI;
using Desktop.Motor.UI.Frontend.Common;
using System;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    public class SumStateViewModel : BindableBase, IViewModel
    {

        #region Private Fields
        /// <summary>
        /// Source of all state shown here; its SumStateInformation is read again on each change
        /// event.
        /// </summary>
        private readonly ISumStateController _controller;
        private bool _bugIconIsVisible;
        private bool _statusIconIsVisible;
        private bool _detailStatusIconIsVisible;
        private readonly ISizerGlobalization _globalization;
        private StatusIconInfo _myStatusIconInfo;
        private bool _dimensioningStateIsError;
        private string _dimensioningState = string.Empty;
        private string _dimensioningStateIconId = string.Empty;
        private string _detailDimensioningStateIconId = string.Empty;
        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed icon key for the bug icon, which the handler shows when the controller reports an
        /// error.
        /// </summary>
        public string BugIconId { get; } = "ID_iconBug";

        #endregion
        #region Constructor
        /// <summary>
        /// Only stores dependencies and hides the icons; nothing is subscribed until Initialize is
        /// called.
        /// </summary>
        public SumStateViewModel(ISizerGlobalization globalization, ISumStateController controller)
        {
            _controller = controller;
            _bugIconIsVisible = false;
            _statusIconIsVisible = false;
            _detailStatusIconIsVisible = false;
            _globalization = globalization;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Flags and detail icon ids are cleared first, so each outcome starts from a hidden state.
        /// Pending leaves everything hidden, and an error shows only the bug icon. Otherwise the
        /// status icon is shown, the detail icon is added when the detail state is relevant, and
        /// the state text and error flag are refreshed.
        /// </summary>
        protected virtual void OnSumStateInformationChanged(object sender, EventArgs e)
        {
            BugIconIsVisible = false;
            StatusIconIsVisible = false;
            DetailStatusIconIsVisible = false;
            DimensioningStateIconId = string.Empty;
            DetailDimensioningStateIconId = string.Empty;

            // DimensioningState and DimensioningStateIsError are not reset above, so on pending or
            // error they keep the values from the last completed update.
            if (_controller.SumStateInformation.Pending)
            {
                return;
            }

            if (_controller.SumStateInformation.ErrorOccurred)
            {
                BugIconIsVisible = true;
                return;
            }

            StatusIconIsVisible = true;
            if (_controller.SumStateInformation.DetailStateRelevant)
            {
                DetailStatusIconIsVisible = true;
                if (_controller.IsLinearMotor)
                {
                    DetailDimensioningStateIconId = GetDetailStatusIconId4LinearMotor();
                }
                else
                {
                    DetailDimensioningStateIconId = GetDetailStatusIconId4MotorAndGearbox();
                }
            }

            // The displayed text is the string form of the motor validation result, but the error
            // flag is decided by the option validation result alone.
            DimensioningState = _controller.SumStateInformation.MotorValidationResult.ToString();
            DimensioningStateIsError = _controller.SumStateInformation.OptionValidationResult ==
                                       Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error;
        }

        /// <summary>
        /// Builds the motor-and-gearbox status set. The three nullable statuses default to
        /// Irrelevant. So do electrical-braking applicability (also when the checks result itself
        /// is null), current calculation and service factor. Only the icon id from the returned
        /// pair is used.
        /// </summary>
        private string GetDetailStatusIconId4MotorAndGearbox()
        {
            var motorDimensioningStatus = new MotorDimensioningStatus(
                _controller.SumStateInformation.DimensioningStatusEnvironment,
                _controller.SumStateInformation.DimensioningStatusMains,
                _controller.SumStateInformation.DimensioningStatusConstraints,
                _controller.SumStateInformation.DimensioningStatusLoadMotor,
                _controller.SumStateInformation.DimensioningStatusPortfolioSettings,
                _controller.SumStateInformation.DimensioningStatusDimensioningSpecs,
                _controller.SumStateInformation
                    .DimensioningStatusProductAvailableInDataBase ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusOperatingConditions ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusSelectedFreqConv ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant);

            var (detailDimensioningStateIconId, _) = MotorImageProvider.GetDimensioningIconId4MotorAndGearboxState(
                _controller.SumStateInformation.MotorValidationResult,
                motorDimensioningStatus,
                _controller.SumStateInformation.ElectricalBrakingChecksResult?.Ok_Applicability ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.StatusCurrentCalculation ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusGearbox,
                _controller.SumStateInformation.DimensioningStatusServiceFactor ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant);
            return detailDimensioningStateIconId;
        }

        /// <summary>
        /// Works like the motor-and-gearbox helper but uses the linear status type, the linear
        /// dimensioning-specs status and the linear icon lookup; the gearbox status is still passed
        /// unchanged.
        /// </summary>
        private string GetDetailStatusIconId4LinearMotor()
        {
            var motorDimensioningStatus = new LinearMotorDimensioningStatus(
                _controller.SumStateInformation.DimensioningStatusEnvironment,
                _controller.SumStateInformation.DimensioningStatusMains,
                _controller.SumStateInformation.DimensioningStatusConstraints,
                _controller.SumStateInformation.DimensioningStatusLoadMotor,
                _controller.SumStateInformation.DimensioningStatusPortfolioSettings,
                _controller.SumStateInformation.DimensioningStatusDimensioningSpecsLinear,
                _controller.SumStateInformation
                    .DimensioningStatusProductAvailableInDataBase ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusOperatingConditions ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusSelectedFreqConv ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant);

            var (detailDimensioningStateIconId, _) = MotorImageProvider.GetDimensioningIconId4LinearMotor(
                _controller.SumStateInformation.MotorValidationResult,
                motorDimensioningStatus,
                _controller.SumStateInformation.ElectricalBrakingChecksResult?.Ok_Applicability ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.StatusCurrentCalculation ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant,
                _controller.SumStateInformation.DimensioningStatusGearbox,
                _controller.SumStateInformation.DimensioningStatusServiceFactor ??
                Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant);

            return detailDimensioningStateIconId;
        }
        #endregion

        #region Properties (+ Plugin support)
        /// <summary>
        /// Plugin-provided icon info, set once in Initialize and raising change notification like
        /// the other properties.
        /// </summary>
        public Cyravex.Plugin.UI.StatusIconInfo MyStatusIconInfo
        {
            get
            {
                return _myStatusIconInfo;
            }    
            set
            {
                SetProperty(ref _myStatusIconInfo, value);
            }
        }

        public string DimensioningStateIconId
        {
            get => _dimensioningStateIconId;
            set => SetProperty(ref _dimensioningStateIconId, value);
        }

        public string DimensioningState
        {
            get => _dimensioningState;
            set => SetProperty(ref _dimensioningState, value);
        }

        public bool DimensioningStateIsError
        {
            get => _dimensioningStateIsError;
            set => SetProperty(ref _dimensioningStateIsError, value);
        }

        public string DetailDimensioningStateIconId
        {
            get => _detailDimensioningStateIconId;
            set => SetProperty(ref _detailDimensioningStateIconId, value);
        }

        public bool BugIconIsVisible
        {
            get => _bugIconIsVisible;

            set => SetProperty(ref _bugIconIsVisible, value);
        }

        public bool StatusIconIsVisible
        {
            get => _statusIconIsVisible;

            set => SetProperty(ref _statusIconIsVisible, value);
        }

        public bool DetailStatusIconIsVisible
        {
            get => _detailStatusIconIsVisible;

            set => SetProperty(ref _detailStatusIconIsVisible, value);
        }
        #endregion

        #region Interface IViewModel
        /// <summary>
        /// Unsubscribes before deinitializing the controller, the reverse of the order in
        /// Initialize.
        /// </summary>
        public void Deinitialize()
        {
            _controller.SumStateInformationChanged -= OnSumStateInformationChanged;
            _controller.Deinitialize();
        }
        /// <summary>
        /// Subscribing before the controller initializes means a change raised during its
        /// initialization already reaches the handler.
        /// </summary>
        public void Initialize()
        {
            _controller.SumStateInformationChanged += OnSumStateInformationChanged;
            _controller.Initialize();

            // Any exception from the plugin lookup is swallowed, leaving MyStatusIconInfo at its
            // previous value while the rest of initialization stands.
            try
            {
                MyStatusIconInfo = StatusIconInfo.For(DeviceID);
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Read from the controller on every access rather than captured at construction.
        /// </summary>
        public string? DeviceID => _controller.DeviceId;
    }
}
