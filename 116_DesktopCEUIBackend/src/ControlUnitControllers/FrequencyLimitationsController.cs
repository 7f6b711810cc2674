/*
 * Builds the frequency-limitation rows (pulse frequency, current-controller cycle clock and output
 * frequency at maximum speed) for one selected axis. The rows come from the control unit's
 * frequency validation result and the project's axis data. Initialize subscribes to
 * validation-completed notifications on the control unit, ambient-temperature changes on the
 * selected axis's motor module and pulse-frequency changes on every project axis. Each
 * notification, and Initialize itself, only raises SuitabilityUpdated. Listeners then read
 * FrequencyLimitations, which rebuilds the list on each access. SetSelectedAxisId must be called
 * before Initialize for the motor-module subscription to be made, and before reading for any rows
 * to appear.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Backend.Suitability;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class FrequencyLimitationsController : IFrequencyLimitationsController, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IControlUnitAdapter _controlUnit;
        private readonly IProject _project;
        private readonly ISuitabilityDetailFactory _detailFactory;
        private readonly IUnitGlobalization _unitGlobalization;

        public event EventHandler? SuitabilityUpdated;
        public string? SelectedAxisId { get; private set; }
        /// <summary>
        /// One notification set per source: control unit, motor module and axis. Each is passed to
        /// Register together with that source's id.
        /// </summary>
        private readonly HashSet<int> _notifications = new() { (int)Shared.CE.DomainModel.Notification.ControlUnitNotificationId.AxisFrequencyLimitValidationCompleted };
        private readonly HashSet<int> _moMoNotifications = new() { (int)Shared.CE.DomainModel.Notification.MotorModuleNotificationId.AmbientTemperatureChanged };
        private readonly HashSet<int> _axisNotificatons = new() { (int)Shared.CE.DomainModel.Notification.AxisNotificationId.PulseFrequencyChanged };

        public FrequencyLimitationsController(
            IChangeObserver changeObserver,
            IControlUnitAdapter controlUnit,
            IProject project,
            ISuitabilityDetailFactory detailFactory,
            IUnitGlobalization unitGlobalization)
        {
            _changeObserver = changeObserver;
            _controlUnit = controlUnit;
            _project = project;
            _detailFactory = detailFactory;
            _unitGlobalization = unitGlobalization;
        }

        public void Initialize()
        {
            _changeObserver.Register(this, _controlUnit.Id, _notifications);

            RegisterForConverterNotifications();
            RegisterForAxisNotifications();
            // Raises the event once at start-up so listeners read the initial rows without waiting
            // for a notification.
            OnSuitabilityUpdated(this, EventArgs.Empty);
        }

        private void RegisterForConverterNotifications()
        {
            // Uses SelectedAxisId as it is at this moment; with no axis selected, or an axis
            // without a motor module, no converter registration is made.
            IMotorModule? mom = _project.GetAxis(SelectedAxisId)?.GetMotorModule();
            if (mom is not null)
            {
                _changeObserver.Register(this, mom.Id, _moMoNotifications);
            }
        }

        private void RegisterForAxisNotifications()
        {
            // Registers every axis in the project, not only the selected one.
            foreach (var axis in _project.GetAxes())
                _changeObserver.Register(this, axis.Id, _axisNotificatons);
        }

        public void Deinitialize()
        {
            // Removes the control unit and axis registrations by source id.
            _changeObserver.UnRegister(this, _controlUnit.Id);
            UnRegisterFromAxisNotifications();
        }

        private void UnRegisterFromAxisNotifications()
        {
            foreach (var axis in _project.GetAxes())
                _changeObserver.UnRegister(this, axis.Id);
        }
        
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The notification contents are not inspected; any change just tells listeners to
            // rebuild.
            OnSuitabilityUpdated(this, EventArgs.Empty);
        }
        private void OnSuitabilityUpdated(object? sender, EventArgs e)
        {
            SuitabilityUpdated?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// No caching: each read queries the adapters and creates new detail objects.
        /// </summary>
        public IList<SuitabilityDetail> FrequencyLimitations => GetFrequencyLimitations();

        private IList<SuitabilityDetail> GetFrequencyLimitations()
        {
            var result = new List<SuitabilityDetail>();
            // Without a selected axis there is nothing to validate, so an empty list is returned.
            if (string.IsNullOrEmpty(SelectedAxisId))
            {
                return result;
            }

            var cuFrequencyValidationResult = _controlUnit.GetAxisFrequencyLimitValidationResult();
            // An axis missing from the validation result, or a missing result, yields an empty
            // list, and then no pulse frequency row appears either.
            var validatedAxis =
                cuFrequencyValidationResult?.AxisValidations?.FirstOrDefault(x => x.AxisId == SelectedAxisId);

            if (validatedAxis == null)
            {
                return result;
            }

            // general part
            GetPulseFrequencyLimit(result);

            var frequencyLimitMin = string.Empty;
            var frequencyLimitMax = string.Empty;
            // Both bounds are needed. The min column then holds the whole range, and the max
            // column holds the distinct FirstSampling values joined by '/'. For example, limits
            // 2000 and 8000 with samplings 4000, 4000, 8000 give "2000-8000" and "4000/8000".
            if (validatedAxis.Values.CycleClockMinLimit.HasValue)
            {
                if (validatedAxis.Values.CycleClockMaxLimit.HasValue)
                {
                    frequencyLimitMin = $"{validatedAxis.Values.CycleClockMinLimit.Value}-{validatedAxis.Values.CycleClockMaxLimit.Value}";
                    var availablePerformances = validatedAxis.AvailablePerformances.Select(x => x.FirstSampling).Distinct();
                    frequencyLimitMax = string.Join('/', availablePerformances);
                }
            }
            
            // The cycle clock row is always added for a validated axis; the limit strings stay
            // empty when either bound is missing.
            result.Add(_detailFactory.CreateDetail( 
                "Sizer_ID_FrequencyLimitations_CurrentControllerCycleClock", 
                validatedAxis.Values.ActualCycleClock.ToString(),
                frequencyLimitMin,
                frequencyLimitMax,
                _unitGlobalization.GetUnitText(UnitId.HZ),
                DetailStatusConverter.ToDetailStatus(validatedAxis.ControllerCycleClockValidation))); // "Current cycle clock of the controller"

            // The output frequency row needs both the actual value and the limit; otherwise it is
            // left out.
            if (validatedAxis.Values.ActualOutputFrequency.HasValue)
            {
                if (validatedAxis.Values.OutputFrequencyLimit.HasValue)
                {
                    var actualFrequency = string.Empty;
                    var frequencyLimit = string.Empty;
                    // Item1 of the conversion result is the value text in hertz; the second tuple
                    // element is not used.
                    actualFrequency = _unitGlobalization.ConvertValueToUnit(
                                new SZDouble(validatedAxis.Values.ActualOutputFrequency.Value),
                                UnitGroupId.FREQUENCY,
                                UnitId.HERTZ)
                            .Item1;
                    frequencyLimit = _unitGlobalization.ConvertValueToUnit(
                                new SZDouble(validatedAxis.Values.OutputFrequencyLimit.Value),
                                UnitGroupId.FREQUENCY,
                                UnitId.HERTZ)
                            .Item1;

                    // Uses the overload with a single limit argument, unlike the cycle clock row's
                    // separate min and max.
                    result.Add(_detailFactory.CreateDetail("Sizer_ID_FrequencyLimitations_OutputFrequencyAtMaxSpeed", // "Current output frequency at maximum speed"
                        actualFrequency,
                        frequencyLimit,
                        _unitGlobalization.GetUnitText(UnitId.HERTZ),
                        DetailStatusConverter.ToDetailStatus(validatedAxis.OutputFrequencyValidation)));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Appends at most one pulse frequency row, in kilohertz, and only when the axis reports an
        /// actual pulse frequency.
        /// </summary>
        private void GetPulseFrequencyLimit(List<SuitabilityDetail> result)
        {
            // The null-forgiving operator relies on the caller having already rejected a null or
            // empty SelectedAxisId.
            var axis = _project.GetAxis(SelectedAxisId!);
            var pulseFrequency = axis?.GetActualPulseFrequency();

            if (!pulseFrequency.HasValue)
            {
                return;
            }

            var pulseFrequencyValidationResult = axis?.GetPulseFrequencyValidationResult()?.ToDetailStatus();
            var combidriverMinLimit = axis?.GetCombiMinPulseFrequency();
            var combidriverMaxLimit = axis?.GetCombiMaxPulseFrequency();

            // A range and a real status need both combined limits and a validation result.
            // Otherwise the value is still shown without a limit and with status Irrelevant.
            if (combidriverMaxLimit.HasValue
                && combidriverMinLimit.HasValue
                && pulseFrequencyValidationResult.HasValue)
            {
                var (minLimit, _) = _unitGlobalization.ConvertValueToUnit(
                        new SZDouble(combidriverMinLimit.Value),
                        UnitGroupId.FREQUENCY,
                        UnitId.KILOHERTZ);

                var (maxLimit, _) = _unitGlobalization.ConvertValueToUnit(
                    new SZDouble(combidriverMaxLimit.Value),
                    UnitGroupId.FREQUENCY,
                    UnitId.KILOHERTZ);

                // Spaced dash, for example "2 - 8", unlike the unspaced cycle clock range.
                var frequencyLimit = $"{minLimit} - {maxLimit}";
                result.Add(_detailFactory.CreateDetail(
                    "ID_PulseFrequency",
                    _unitGlobalization.ConvertValueToUnit(
                        new SZDouble(pulseFrequency.Value),
                        UnitGroupId.FREQUENCY,
                        UnitId.KILOHERTZ).Item1,
                    frequencyLimit,
                    _unitGlobalization.GetUnitText(UnitId.KILOHERTZ),
                    pulseFrequencyValidationResult.Value));
            }
            else
            {
                result.Add(_detailFactory.CreateDetail(
                    "ID_PulseFrequency",
                    _unitGlobalization.ConvertValueToUnit(
                        new SZDouble(pulseFrequency.Value),
                        UnitGroupId.FREQUENCY,
                        UnitId.KILOHERTZ).Item1,
                    _unitGlobalization.GetUnitText(UnitId.KILOHERTZ),
                    DetailStatus.Irrelevant));
            }
        }

        /// <summary>
        /// Only stores the id. No event is raised, so listeners read FrequencyLimitations again
        /// themselves.
        /// </summary>
        public void SetSelectedAxisId(string selectedAxisId)
        {
            SelectedAxisId = selectedAxisId;
        }
        /// <summary>
        /// The explicit interface member returns the runtime type of this controller.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
