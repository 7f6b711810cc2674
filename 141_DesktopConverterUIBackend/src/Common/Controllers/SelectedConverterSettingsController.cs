/*
 * Exposes an axis's control mode and pulse frequency settings to the UI, with their available
 * choices and compatibility flags. Initialize reads the current values, then subscribes to
 * converter and axis notifications. Every notification re-reads all values, and
 * ConverterSettingsChanged is raised only when at least one of them differs from the cached
 * properties. The setters write to the axis or converter without touching the cached properties,
 * which change only when UpdateSettings next runs. Deinitialize removes all subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.UI.Backend.Common.Controllers
{
    public class SelectedConverterSettingsController(
        IChangeObserver changeObserver,
        IAxis? axis,
        ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
        ISizerPluginPopUpService popUpService)
        : IController, IChangeNotifiable
    {
        private readonly IAxis? _axis = axis;
        /// <summary>
        /// Taken once at construction, so a converter assigned to the axis later is not seen by
        /// this controller.
        /// </summary>
        private readonly IConverter? _converter = axis?.GetConverter();
        private readonly IChangeObserver _changeObserver = changeObserver;
        private readonly ICuNewUpdateArticleControllerFactory _cuNewUpdateArticleControllerFactory = cuNewUpdateArticleControllerFactory;
        private readonly ISizerPluginPopUpService _popUpService = popUpService;

        public event EventHandler? ConverterSettingsChanged;

        /// <summary>
        /// These properties keep their default values until UpdateSettings first runs with both an
        /// axis and a converter present.
        /// </summary>
        public IEnumerable<ControlMode> AvailableControlModes { get; private set; }
        public ControlMode ControlMode { get; private set; }
        public IEnumerable<int?> AvailablePulseFrequencies { get; private set; }
        public int? PulseFrequency { get; private set; }
        public bool IsControlModeSupported { get; private set; }
        public bool IsPulseFrequencySupported { get; private set; }

        public virtual void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Reading first fills the properties before any notification can arrive.
        /// </summary>
        public virtual void Initialize()
        {
            UpdateSettings();

            RegisterForConverterEvents();

            RegisterForAxisEvents();
        }

        private void RegisterForConverterEvents()
        {
            if (_converter is null)
            {
                return;
            }

            HashSet<int> converterNotifications =
            [
                40006,
                40020
            ];

            _changeObserver.Register(this, _converter.Id, converterNotifications);
        }

        private void RegisterForAxisEvents()
        {
            if (_axis is null)
            {
                return;
            }

            HashSet<int> axisNotification =
            [
                20014,
                20016
            ];
            _changeObserver.Register(this, _axis.Id, axisNotification);
        }

        /// <summary>
        /// The notification ids are ignored; any registered notification triggers a full re-read.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            UpdateSettings();
        }

        /// <summary>
        /// Assumes a converter was found at construction. PulseFrequency itself is refreshed only
        /// by a later UpdateSettings.
        /// </summary>
        public void SetPulseFrequency(int? pulseFrequency)
        {
            _converter!.SetRequiredPulseFrequency(pulseFrequency);
        }

        public void SetControlMode(ControlMode controlMode)
        {
            // Updates the articles of the assigned control unit if the new control mode requires it
            var updateArticleController = _cuNewUpdateArticleControllerFactory.GetUpdateArticleController(_axis!.GetAssignedControlUnitId());

            // The modal update dialog is shown only when the assigned control unit has a
            // controller and the new mode needs new articles. Either way the mode is set
            // afterwards.
            if (updateArticleController != null)
            {
                if (_cuNewUpdateArticleControllerFactory.
                    IsUpdateArticleNeeded(_axis!.GetAssignedControlUnitId(), _axis.Id, controlMode))
                {
                    NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _popUpService, true, false);
                }
            }

            // When there is no controller, null is passed as the updated articles.
            _axis!.SetSelectedControlMode(controlMode, updateArticleController?.Result?.UpdatedArticles);
        }

        /// <summary>
        /// Each freshly read value is compared with its cached property, and all differences fold
        /// into one flag. A single ConverterSettingsChanged therefore fires per call, however many
        /// values changed.
        /// </summary>
        private void UpdateSettings()
        {
            bool hasChanges = false;

            // Without an axis or a converter there are no settings to read.
            if (_axis is null || _converter is null)
            {
                return;
            }

            // Control modes:
            IEnumerable<ControlMode> availableControlModes = _axis!.GetSupportedControlModes().ToArray();
            ControlMode controlMode = _axis.GetSelectedControlMode();
            // ToArray fixes each sequence once, so the comparison and the stored property see the
            // same values.
            IEnumerable<int?> availablePulseFrequencies = _axis!.GetAvailablePulseFrequencies().ToArray();
            int? pulseFrequency = _converter!.GetSelectedPulseFrequency();
            var controlModesValidationState = _axis.GetControlModesValidationResult();
            var pulseFrequenciesValidationState = _converter.GetPulseFrequencyValidationResult();


            // Available Control Modes:
            if (!availableControlModes.SequenceEqualsSafeOrderNoMatters(AvailableControlModes))
            {
                // Order does not matter, so the same modes in a different order count as unchanged
                // and keep the old sequence.
                AvailableControlModes = availableControlModes;
                hasChanges = true;
            }

            // Control Mode:
            if (controlMode != ControlMode)
            {
                ControlMode = controlMode;
                hasChanges = true;
            }

            // Control Mode Compatibility:
            if (IsControlModeSupported != !controlModesValidationState.MotorOrConverterNotCompatibleError)
            {
                // Supported means the validation reports no motor/converter incompatibility error.
                // Other validation outcomes do not affect this flag.
                IsControlModeSupported = !controlModesValidationState.MotorOrConverterNotCompatibleError;
                hasChanges = true;
            }

            // Pulse Frequencies:
            if (!availablePulseFrequencies.SequenceEqualsSafeOrderNoMatters(AvailablePulseFrequencies))
            {
                AvailablePulseFrequencies = availablePulseFrequencies;
                hasChanges = true;
            }

            // Pulse frequency:
            if (pulseFrequency != PulseFrequency)
            {
                PulseFrequency = pulseFrequency;
                hasChanges = true;
            }

            // Pulse frequency compatibility:
            if (pulseFrequenciesValidationState is not null)
            {
                // Ok and Warning count as supported, and any other result makes the frequency
                // unsupported. With no validation result the flag keeps its previous value.
                bool isPulseFrequencySupported = pulseFrequenciesValidationState switch
                {
                    ValidationResult.Ok => true,

                    ValidationResult.Warning => true,

                    _ => false
                };

                if (isPulseFrequencySupported != IsPulseFrequencySupported)
                {
                    IsPulseFrequencySupported = isPulseFrequencySupported;
                    hasChanges = true;
                }
            }
           
            // Fire changed event:
            if (hasChanges)
            {
                ConverterSettingsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads through to the converter on each call; the value is not cached or part of change
        /// detection.
        /// </summary>
        public bool GetIsLowVoltageSupplySystem() => _converter!.GetIsLowVoltageSupplySystem();
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
