/*
 * Builds the state shown by a geared-motor gearbox settings view and writes the user's edits back
 * to the motor adapter. Initialize starts a load-cycle state machine and subscribes to its
 * strategy's state and result events. Those events, Notify and Initialize itself all call
 * UpdateGearBoxProperties. That method reads the motor's gearbox settings, works out the operating
 * frequency and the daily switching count, and publishes a new GearBoxPropertiesInformation only
 * when it differs from the previous one. When no override is set, the operating frequency is
 * computed from the load cycle's total duration and switching operations. Deinitialize undoes the
 * subscriptions and should be paired with Initialize.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.GearedMotor
{
    public class GearBoxPropertiesController : IController, IChangeNotifiable
    {
        private readonly IMotor _motorAdapter;
        private readonly IAxis _axis;

        /// <summary>
        /// Runs the load-cycle creation service. Its progress and output are read back through
        /// _createLoadCycleStateControllerStrategy, which the constructor builds for the same axis
        /// and hands to this state machine.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>, CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleStateMachine;
        private readonly ICreateLoadCycle4DimensioningControllerStrategy _createLoadCycleStateControllerStrategy;
        
        private GearBoxPropertiesInformation _gearBoxPropertiesInformation;

        public GearBoxPropertiesInformation GearBoxPropertiesInformation
        {
            get => _gearBoxPropertiesInformation;
            // The setter calls value.Equals, so assigning null throws. Because the backing field
            // starts as null, the first assignment always differs and always raises the event.
            // Later assignments raise it only when GearBoxPropertiesInformation.Equals reports a
            // difference.
            set
            {
                if (!value.Equals(_gearBoxPropertiesInformation))
                {
                    _gearBoxPropertiesInformation = value;
                    GearBoxPropertiesInformationChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Recomputed on every UpdateGearBoxProperties call and null until the first one, which
        /// Initialize triggers.
        /// </summary>
        public double? SwitchingOperationsPerDay { get; private set; }

        /// <summary>
        /// Keys are hours per day and values are display resource ids.
        /// UpdateSwitchOperationPerDayValue looks up an entry by position, so the order of this
        /// list matters to callers that pass an index.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> DailyOperatingTime { get; } = new()
        {
            new KeyValuePair<int, string>(24, "ID_24Hours"),
            new KeyValuePair<int, string>(16, "ID_16Hours"),
            new KeyValuePair<int, string>(8, "ID_8Hours"),
            new KeyValuePair<int, string>(4, "ID_4Hours")
        };

        public ObservableCollection<MountingPositions> MountingPositions { get; } = new()
        {
            Shared.Motor.DomainModel.Enums.MountingPositions.M1,
            Shared.Motor.DomainModel.Enums.MountingPositions.M2,
            Shared.Motor.DomainModel.Enums.MountingPositions.M3,
            Shared.Motor.DomainModel.Enums.MountingPositions.M4,
            Shared.Motor.DomainModel.Enums.MountingPositions.M5,
            Shared.Motor.DomainModel.Enums.MountingPositions.M6
        };
            
        public GearBoxPropertiesController(IMotor motorAdapter, IAxis axis, IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService, ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory, ISizerLogger logger)
        {
            _motorAdapter = motorAdapter;
            _axis = axis;
                
            // The strategy is created before the state machine because the state machine is
            // constructed with it.
            _createLoadCycleStateControllerStrategy = createLoadCycleStateControllerStrategyFactory.Create(axis);
            _createLoadCycleStateMachine = new ControllerStateMachine<IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>, CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>(createLoadCycleService, _createLoadCycleStateControllerStrategy, logger);
        }

        /// <summary>
        /// Handlers are removed before the state machine stops. Pairing this with Initialize
        /// matters: initializing twice without it would subscribe OnStateChanged twice and run
        /// every update twice.
        /// </summary>
        public void Deinitialize()
        {
            _createLoadCycleStateControllerStrategy.StateChanged -= OnStateChanged;
            _createLoadCycleStateControllerStrategy.ResultChanged -= OnStateChanged;
            _createLoadCycleStateMachine.Deinitialize();
        }

        /// <summary>
        /// The state machine starts before the subscriptions. The direct update afterwards fills
        /// the snapshot at once instead of waiting for the first event.
        /// </summary>
        public void Initialize()
        {
            _createLoadCycleStateMachine.Initialize();
                
            _createLoadCycleStateControllerStrategy.StateChanged += OnStateChanged;
            _createLoadCycleStateControllerStrategy.ResultChanged += OnStateChanged;
            UpdateGearBoxProperties();
        }

        /// <summary>
        /// Shared handler for both StateChanged and ResultChanged; either event simply rebuilds the
        /// snapshot.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            UpdateGearBoxProperties();
        }
        
        public event EventHandler GearBoxPropertiesInformationChanged;

        /// <summary>
        /// Reads every gearbox setting from the motor adapter, derives the frequency and daily
        /// switching count, and then assigns a fresh snapshot through the property, which decides
        /// whether listeners are notified.
        /// </summary>
        private void UpdateGearBoxProperties()
        {
            var selectedGearbox = _motorAdapter.GetGearboxType();
            var designAccordingtoVDI = _motorAdapter.GetDesignAccordingToVDI();
            var selectedDailyOperationTime = _motorAdapter.GetDailyOperatingTime();
            var operatingFrequencyValue = _motorAdapter.GetOperatingFrequencyValue();
            var serviceFactor = _motorAdapter.GetRequiredServiceFactor();
            var operatingFrequencyOverride = _motorAdapter.GetOperatingFrequencyOverride();
            var serviceFactorOverride = _motorAdapter.GetServiceFactorOverride();
            var mountingPosition = _motorAdapter.GetMountingPosition();
            var outputSide = _motorAdapter.GetOutputSide();

            bool pending = false;
            bool errorOccurred = false;

            // The pending and error flags reflect the load-cycle service only when the axis has a
            // load. Without a load both stay false, whatever state the strategy is in.
            if (_axis.GetLoadAdapter().HasLoad())
            {
                pending = _createLoadCycleStateControllerStrategy.State == SearchServiceState.Pending;
                errorOccurred = _createLoadCycleStateControllerStrategy.State == SearchServiceState.ServiceFailed;
            }

            SZDouble operatingFrequency;
            // An override takes effect only together with a stored value. An override flag with a
            // null value falls back to the frequency computed from the load cycle.
            if (operatingFrequencyOverride && operatingFrequencyValue is not null)
            {
                operatingFrequency = operatingFrequencyValue.Value;
            }
            else
            {
                operatingFrequency = new SZDouble(UpdateOperatingFrequencyPerHour());
            }

            // Uses whichever frequency was chosen above, so the daily count follows the override
            // when one is active.
            SwitchingOperationsPerDay = MotorOperatingCountCalculator.GetSwitchingOperationsPerDay(selectedDailyOperationTime, operatingFrequency.Value);

            NumericInputValue? serviceFactorInput = null;
            // The snapshot carries a service factor only when it is overridden and has a value;
            // otherwise it stays null.
            if (serviceFactorOverride && serviceFactor is not null)
            {
                serviceFactorInput = new NumericInputValue(serviceFactor, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.DimensionlessGroup, false);
            }

            GearBoxPropertiesInformation = new GearBoxPropertiesInformation(selectedGearbox, designAccordingtoVDI, operatingFrequency, selectedDailyOperationTime, operatingFrequencyOverride, serviceFactorOverride, serviceFactorInput, mountingPosition, outputSide, pending, errorOccurred);
        }

        /// <summary>
        /// Computes the load-derived operating frequency per hour. The duration stays null when
        /// there is no usable load cycle or the cycle has no segments. The calculator receives both
        /// the duration and the switching count and deals with the missing cases itself.
        /// </summary>
        public double UpdateOperatingFrequencyPerHour()
        {
            var loadCycle4Dimensioning = GetLoadCycle4Dimensioning4MotorDimensioning();
            var requirementsForGear = GetRequirementsForGear();

            double? operationDuration = null;
            if (loadCycle4Dimensioning is not null && loadCycle4Dimensioning.LoadSegments.Any())
            {
                operationDuration = loadCycle4Dimensioning.TotalDuration;
            }
                
            return MotorOperatingCountCalculator.GetOperatingFrequencyPerHour(operationDuration, requirementsForGear.TotalSwitchingOperations);
        }

        /// <summary>
        /// The portfolio's gearbox coupling and the motor's current optimisation target are read
        /// here and passed along with the user's edits, so callers cannot change these two values
        /// through this method.
        /// </summary>
        public void SetGearboxProperties(GearboxType selectedGearbox, bool designAccordingtoVDI, int dailyOperatingTime, SZDouble? operatingFrequencyValue, SZDouble? serviceFactor, bool operatingFrequencyOverride, bool serviceFactorOverride, Shared.Motor.DomainModel.Enums.MountingPositions mountingPosition, Shared.Motor.DomainModel.Enums.OutputSide outputSide, IEnumerable<UpdatedDeviceArticles> updatedArticles)
        {
            var portfolio = _axis.GetPortfolioSettings().GetGearBoxForPortfolio();
            var gearboxCoupling = portfolio.Coupling;
            
            var optimizedFor = _motorAdapter.GetOptimizedFor();

            _motorAdapter.SetGearboxProperties(selectedGearbox, designAccordingtoVDI, dailyOperatingTime, operatingFrequencyValue, serviceFactor, operatingFrequencyOverride, serviceFactorOverride, optimizedFor, gearboxCoupling, mountingPosition, outputSide, updatedArticles);
        }

        /// <summary>
        /// Preview value for the view. It uses whatever frequency the input currently holds. An
        /// index outside dailyOperatingTimeList makes the collection indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public NumericOutputValue UpdateSwitchOperationPerDayValue(ObservableCollection<KeyValuePair<int, string>> dailyOperatingTimeList, int selectedDailyOperationTimeIndex, NumericInputValue operationFrequency, bool operatingFreqOverride)
        {
            SZDouble? operationFrequencyValue = operationFrequency.DomainValue;
            var dailyOperatingTime = dailyOperatingTimeList[selectedDailyOperationTimeIndex].Key;

            return GetSwitchOperationPerDayValue(operationFrequencyValue, dailyOperatingTime);
        }

        private static NumericOutputValue GetSwitchOperationPerDayValue(SZDouble? operationFrequencyValue, int dailyOperatingTime)
        {
            // A missing frequency defaults to 1 per hour, so the result equals the daily hours;
            // for example, no value with 16 hours gives 16. A present value is first rounded to
            // significant digits, so a value that rounds to 2.5 with 16 hours gives 40.
            var operationFrequencyPerHour = 1.0;
            if (operationFrequencyValue.HasValue)
            {
                (operationFrequencyPerHour, _) = Siemens.Sizer.Significance.Significance.RoundToSigDigits(operationFrequencyValue.Value);
            }
                
            return new NumericOutputValue((double?)(dailyOperatingTime * operationFrequencyPerHour), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.DimensionlessGroup);
        }

        /// <summary>
        /// Standard yields six types in a fixed order. Worm, and any other category, yields an
        /// empty list.
        /// </summary>
        public static List<GearboxType> GetGearboxTypes(GearboxCategory gearboxCategory)
        {
            var gearboxTypes = new List<GearboxType>();
            switch (gearboxCategory)
            {
                case GearboxCategory.Standard:
                    gearboxTypes.Add(GearboxType.Helical);
                    gearboxTypes.Add(GearboxType.BevelHelical);
                    gearboxTypes.Add(GearboxType.ParallelShaft);
                    gearboxTypes.Add(GearboxType.HelicalWorm);
                    gearboxTypes.Add(GearboxType.Worm);
                    gearboxTypes.Add(GearboxType.Planetary);
                    break;
                case GearboxCategory.Worm:
                    break;
            }

            return gearboxTypes;
        }

        /// <summary>
        /// Side A is always offered. Side B is added only for a non-null gearbox type that reports
        /// itself as right-angle.
        /// </summary>
        public static List<OutputSide> GetOutputSides(GearboxType? gearboxType)
        {
            var outputSide = new List<OutputSide>();
            outputSide.Add(OutputSide.A);
            
            if (gearboxType is not null && gearboxType.Value.IsRightAngle())
            {
                outputSide.Add(OutputSide.B);
            }
            
            return outputSide;
        }

        /// <summary>
        /// Without an override, the method returns an empty input whatever was passed in. With an
        /// override, it keeps the given value, or seeds 1.0 when there is none, so switching the
        /// override on with an empty field shows 1.
        /// </summary>
        public NumericInputValue UpdateServiceFactor(bool serviceFactorOverride, NumericInputValue serviceFactor)
        {
            if (!serviceFactorOverride)
            {
                serviceFactor = new NumericInputValue(null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.DimensionlessGroup, false);
            }

            if (serviceFactorOverride)
            {
                if (!serviceFactor.DomainValue.HasValue)
                {
                    serviceFactor = new NumericInputValue(new SZDouble(1.0), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.DimensionlessGroup, false);
                }
            }
            
            return serviceFactor;
        }

        /// <summary>
        /// When the adapter reports no coupling, the enum's default value is returned.
        /// </summary>
        public GearboxCoupling GetGearboxCoupling()
        {
            var portfolioGearbox =  _motorAdapter.GetGearboxCoupling();
            return portfolioGearbox.GetValueOrDefault();
        }

        /// <summary>
        /// Returns the strategy's latest load cycle only when the load group permits one. It
        /// returns null when there is no load group, when the group has spindle load points, when
        /// it has neither a load-cycle nor a mechanical-system load type, or when validation finds
        /// that the first and last speeds differ.
        /// </summary>
        private LoadCycle4Dimensioning GetLoadCycle4Dimensioning4MotorDimensioning()
        {
            var loadGroup = _axis?.GetLoadAdapter().GetLoadGroup()!;
            if (loadGroup is null)
            {
                return null;
            }
            
            if (loadGroup.HasSpindleWithLoadPointsLoadType())
            {
                // => no LoadCycle4Dimensioning for calculation possible
                return null;
            }

            if (!loadGroup.HasLoadCycleLoadType() && !loadGroup.HasMechanicalSystemLoadType())
            {
                // => no LoadCycle4Dimensioning necessary for calculation
                return null;
            }

            var areTheFirstAndLastPointsSpeedIdentical = loadGroup.GetMotionProfile()?.GetValidateMotionProfileResult()?.AreTheFirstAndLastPointsSpeedIdentical;
            // The ?? true means a missing motion profile or validation result does not block the
            // load cycle; only an explicit false does.
            if (!(areTheFirstAndLastPointsSpeedIdentical ?? true))
            {
                return null;
            }

            // This may still be null while the service has produced no result, which leaves the
            // frequency calculation without a duration.
            return _createLoadCycleStateControllerStrategy.Result?.LoadCycle4Dimensioning;
        }

        /// <summary>
        /// Returns the default when there is no load group, when the load is for a linear motor, or
        /// when no load cycle is available. Otherwise it wraps the cycle's total switching
        /// operations.
        /// </summary>
        private RequirementsForGear GetRequirementsForGear()
        {
            var loadGroup = _axis?.GetLoadAdapter().GetLoadGroup()!;
            
            if (loadGroup is null || loadGroup.LoadIsForLinearMotor())
            {
                return default;
            }

            var loadCycle4Dimensioning = GetLoadCycle4Dimensioning4MotorDimensioning();
            if (loadCycle4Dimensioning is null)
            {
                return default;
            }
            
            return new RequirementsForGear(loadCycle4Dimensioning.TotalSwitchingOperations);
        }
        
        /// <summary>
        /// Any notification rebuilds the snapshot; the contents of the set are not inspected.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            UpdateGearBoxProperties();
        }

        /// <summary>
        /// Explicit interface implementation. The unqualified GetType call inside binds to
        /// object.GetType and so returns the runtime type.
        /// </summary>
        System.Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
