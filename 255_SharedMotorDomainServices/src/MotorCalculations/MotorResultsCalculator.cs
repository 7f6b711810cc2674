/*
 * Decides whether one motor, optionally with a gearbox and a brake, is suitable for an
 * application, and builds its dimensioning output. CalculateMotorResults runs a fixed pipeline:
 * systemic checks (portfolio, converter series, dimensioning specs, mains voltage, ambient
 * conditions, combination constraints), then load checks against environmentally adjusted product
 * data, then the required converter output frequencies. Each stage produces a validation status
 * that the input's suitability filter accepts or rejects. The first rejection stops the pipeline,
 * and CreateMotorOutput still packages whatever statuses and partial results exist at that point.
 * The collaborators passed to the constructor (current map, systemic stall current,
 * speed-utilization calculator, time-curve builder, load data provider) are read only by the load
 * and current stage and are never modified.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using MotorCheckResults = Shared.Motor.DomainModel.MotorCheckResults;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.SortandReduceSegments;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MaxLoadCalculations;
using Shared.Motor.DomainServices.OverloadCalculations;
using Shared.Motor.DomainServices.SortAndReduceSegments;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.ThermalUtilization;
using Shared.Motor.DomainServices.UtilizationCalculation;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    /// <summary>
    /// All members are get-only or readonly and no method writes to them, so one instance can
    /// evaluate many motors in turn. Everything that varies per motor arrives through the
    /// CalculateMotorInput of each call.
    /// </summary>
    public class MotorResultsCalculator : IMotorResultsCalculator
    {
        /// <summary>
        /// Produces the adjusted motor data and curves. It also supplies the option speed limit,
        /// the horizontal correction factor for printed rated speed, and the maximum speed without
        /// VPM.
        /// </summary>
        private IMotorEnvironmentalAdjustments MotorEnvironmentalAdjustments { get; }
        /// <summary>
        /// Backing field for SystemicStallCurrent. It is null when built through the internal
        /// constructor and is passed only to the current-course calculation.
        /// </summary>
        private readonly SZDouble? _systemicStallCurrent;
        /// <summary>
        /// When false, the whole current, speed-utilization and overload block in
        /// CheckLoadRequirements is skipped. No current calculator is built in that case, so the
        /// printed stall and rated currents come out null.
        /// </summary>
        private bool IsCurrentCalculationAllowed { get; }
        /// <summary>
        /// Computes the dynamic current utilization from a one-segment current calculator and the
        /// loads on the motor. The internal constructor uses the empty implementation.
        /// </summary>
        private ISpeedUtilizationCalculator SpeedUtilizationCalculator { get; }
        /// <summary>
        /// Optional current map. It is handed unchanged to both the one-segment current calculator
        /// and the current-course calculation, and it may be null.
        /// </summary>
        private List<CurrentPointInCurrentMap> CurrentMap { get; }

        private SZDouble? SystemicStallCurrent => _systemicStallCurrent;

        /// <summary>
        /// Builds the time curves for load cycles with segments. It is never null because a null
        /// argument is replaced by the empty builder.
        /// </summary>
        private ITimeCurveBuilder TimeCurveBuilder { get; }
        /// <summary>
        /// Passed to the portfolio checker so it can check encoder safety requirements together
        /// with the portfolio settings.
        /// </summary>
        private IMotorEncoderSafetyChecks MotorEncoderSafetyChecks { get; }
        /// <summary>
        /// Optional. When null, the time-curve builder receives null for both motor-shaft stages,
        /// because the calls go through the null-conditional operator.
        /// </summary>
        private ILoadDataProviderForRotaryMotors LoadDataProvider { get; }

        /// <summary>
        /// Reduced constructor. Current calculation is off, the speed-utilization and time-curve
        /// helpers are empty implementations, and there is no current map, stall current or load
        /// data provider. Only the systemic checks, load checks and frequencies yield real results.
        /// </summary>
        internal MotorResultsCalculator(IMotorEnvironmentalAdjustments motorEnvironmentalAdjustments)
        {
            MotorEnvironmentalAdjustments = motorEnvironmentalAdjustments;
            LoadDataProvider = null;
            IsCurrentCalculationAllowed = false;
            SpeedUtilizationCalculator = new EmptySpeedUtilizationCalculator();
            CurrentMap = null;
            _systemicStallCurrent = null;
            TimeCurveBuilder = new TimeCurveBuilderEmpty();
            MotorEncoderSafetyChecks = new MotorEncoderSafetyChecks();
        }

        public MotorResultsCalculator(
            IMotorEnvironmentalAdjustments motorEnvironmentalAdjustments,
            bool isCurrentCalculationAllowed,
            ISpeedUtilizationCalculator speedUtilizationCalculator,
            List<CurrentPointInCurrentMap> currentMap,
            SZDouble? systemicStallCurrent,
            ITimeCurveBuilder timeCurveBuilder,
            IMotorEncoderSafetyChecks motorEncoderSafetyChecks,
            ILoadDataProviderForRotaryMotors loadDataProvider = null)
        {
            MotorEnvironmentalAdjustments = motorEnvironmentalAdjustments;
            IsCurrentCalculationAllowed = isCurrentCalculationAllowed;
            SpeedUtilizationCalculator = speedUtilizationCalculator;
            CurrentMap = currentMap;
            _systemicStallCurrent = systemicStallCurrent;
            LoadDataProvider = loadDataProvider;
            // A null builder is replaced here so that CalculateMotorResultsForLoads can call it
            // without a check. The other collaborators are stored exactly as given, including
            // nulls.
            TimeCurveBuilder = timeCurveBuilder ?? new TimeCurveBuilderEmpty();
            MotorEncoderSafetyChecks = motorEncoderSafetyChecks;
        }

        /// <summary>
        /// Always returns an output object, also when a check is rejected. Callers read the
        /// dimensioning status and the drop flag inside it to see how far evaluation got. The
        /// systemic stage runs first because its statuses decide whether loads may be transferred
        /// to the motor at all.
        /// </summary>
        public CalculateMotorOutput CalculateMotorResults(CalculateMotorInput input)
        {
            // checks which are performed regardless of the calculatability of the load data and the attainability of the product data
            // results of these checks are identical in main and option calculation
            // Determine validity flag for portfolio constraints
            // Determine further validity flags and data
            if (!CheckSystemicRequirements(
                input,
                MotorEncoderSafetyChecks,
                out var statusPortfolioSettings,
                out var selectedOrAssumedFcSeriesId,
                out var statusSelectedFc,
                out var statusDimSpecs,
                out var statusMains,
                out var statusEnvironment,
                out var statusConstraints))
            {
                // Systemic rejection. Adjusted data, loads, currents and print data are absent,
                // and motor inertia is zero. The load result is a Warning placeholder without
                // dimensioning results, and the product is flagged for dropping. Statuses of
                // checks that were never reached keep the Warning defaults set in
                // CheckSystemicRequirements.
                return CreateMotorOutput(input, statusEnvironment, statusMains, statusConstraints,
                    new MotorCheckResults.MotorCheckAgainstLoadsResult(
                        new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Warning),
                        new MotorCheckResults.MotorCheckAgainstLoadcycleResult(null,
                        new MotorDimensioningStatusLoadMotor(ValidationResult.Warning))),
                     statusPortfolioSettings, statusDimSpecs, statusSelectedFc,
                     null,
                     null,
                     default(OutputFrequencies),
                     null,
                     (SZDouble)0d,
                     null,
                     null,
                     true,
                     null,
                     null);
            }

            // Determine requirements from loads if they are available
            if (!CheckLoadRequirements(
                input,
                selectedOrAssumedFcSeriesId,
                MotorDimensioningStatus.IsCalculatable(statusEnvironment, statusMains, statusConstraints),
                out var speedLimitFromOptions,
                out var torqueLimitFromOptions,
                out var adjustedData,
                out var alternativeAdjustedData,
                out var loadsOnMotor,
                out var motorInertia,
                out var loadChecksResultsAndStatus,
                out var dropProduct,
                out var currents,
                out var motorData4Print))
            {
                // Cannot do the other calculations because of load values
                return CreateMotorOutput(input,
                    statusEnvironment,
                    statusMains,
                    statusConstraints,
                    loadChecksResultsAndStatus,
                    statusPortfolioSettings,
                    statusDimSpecs,
                    statusSelectedFc,
                    adjustedData,
                    loadsOnMotor,
                    default(OutputFrequencies),
                    alternativeAdjustedData,
                    motorInertia,
                    speedLimitFromOptions,
                    torqueLimitFromOptions,
                    dropProduct,
                    currents,
                    motorData4Print);
            }

            // Determine required converter frequency if the load values are available
            var frequencyOutput = CalculateRequiredFrequencies(loadsOnMotor, input.MotorProductData);

            // Success path. It is identical to the load-stage exit except that the computed
            // frequencies replace the default value. The drop flag is false here because
            // CheckLoadRequirements only sets it on paths that return false.
            var motorOutput = CreateMotorOutput(input,
                                                statusEnvironment,
                                                statusMains,
                                                statusConstraints,
                                                loadChecksResultsAndStatus,
                                                statusPortfolioSettings,
                                                statusDimSpecs,
                                                statusSelectedFc,
                                                adjustedData,
                                                loadsOnMotor,
                                                frequencyOutput,
                                                alternativeAdjustedData,
                                                motorInertia,
                                                speedLimitFromOptions,
                                                torqueLimitFromOptions,
                                                dropProduct,
                                                currents,
                                                motorData4Print);

            return motorOutput;
        }

        /// <summary>
        /// Merges the separate statuses into one MotorDimensioningStatus and unpacks the load check
        /// result into the output. Every caller passes a load result whose
        /// MotorCheckAgainstLoadcycleResult has been constructed, because that member is read here
        /// without a null check.
        /// </summary>
        private static CalculateMotorOutput CreateMotorOutput(CalculateMotorInput input, MotorOrGearboxDimensioningStatusEnvironment statusEnvironment, MotorDimensioningStatusMains statusMains, MotorDimensioningStatusConstraints statusConstraints, MotorCheckResults.MotorCheckAgainstLoadsResult loadCheckResults, MotorDimensioningStatusPortfolioSettings statusPortfolioSettings, MotorDimensioningStatusDimensioningSpecs statusDimSpecs, ValidationResult statusAssumedFc, MotorDataAdjusted adjustedData, AllLoadsAtStage loadsOnMotor, OutputFrequencies frequencies, MotorDataAdjusted alternativeAdjustedData, SZDouble motorInertia, SZDouble? speedLimitFromOptions, SZDouble? torqueLimitFromOptions, bool dropProduct, MotorCurrentsForLoadsWithCourse currents, MotorData4Print motorData4Print)
        {
            // The seventh status is always Ok. The eighth is Warning when the motor has no
            // operational data, and the converter status comes last.
            var dimensioningStatus = new MotorDimensioningStatus(statusEnvironment,
                statusMains,
                statusConstraints,
                loadCheckResults.MotorCheckAgainstLoadcycleResult.MotorDimensioningStatusLoadMotor,
                statusPortfolioSettings,
                statusDimSpecs,
                ValidationResult.Ok,
                input.MotorProductData.IsOperationalDataAvailable ? ValidationResult.Ok : ValidationResult.Warning,
                statusAssumedFc);

            // Internal inertia is taken from the load calculation when loads were transferred to
            // the motor, otherwise from the combined motor inertia. For example, with no loads, a
            // motor of 10 plus a brake of 2 reports 12. Only the continuous curve of the
            // alternative adjusted data is passed on, or null when there is none.
            var motorOutput = new CalculateMotorOutput(loadCheckResults.MotorCheckAgainstLoadcycleResult.RotaryMotorDimensioningResults,
                                                       loadCheckResults.MotorCheckAgainstElectricalBrakingRampResult,
                                                       dimensioningStatus,
                                                       adjustedData,
                                                       loadsOnMotor,
                                                       loadCheckResults.MotorCheckAgainstLoadcycleResult.LoadEnvelopeCurve,
                                                       frequencies.MaxRequiredFrequency,
                                                       frequencies.MinRequiredFrequency,
                                                       frequencies.MinConstantFrequency,
                                                       alternativeAdjustedData?.MotorCurvesAdjusted.ContinuousCurveAccessor,
                                                       new SZDouble(loadsOnMotor?.InternalInertia ?? motorInertia.Value), motorInertia,
                                                       speedLimitFromOptions, torqueLimitFromOptions,
                                                       dropProduct,
                                                       currents,
                                                       loadCheckResults.MotorCheckAgainstLoadcycleResult.MotorTimeCurves,
                                                       motorData4Print);
            return motorOutput;
        }
        /// <summary>
        /// Runs six systemic checks in a fixed order and stops at the first one the suitability
        /// filter rejects. All out values are preset to Warning and the series id to -1, so checks
        /// that are never reached report Warning instead of being unassigned. Only the failing
        /// check and the ones before it carry computed statuses.
        /// </summary>
        private static bool CheckSystemicRequirements(CalculateMotorInput input,
            IMotorEncoderSafetyChecks safetyChecks,
            out MotorDimensioningStatusPortfolioSettings statusPortfolioSettings,
            out int selectedOrAssumedFcSeriesId,
            out ValidationResult statusSelectedFc,
            out MotorDimensioningStatusDimensioningSpecs statusDimSpecs,
            out MotorDimensioningStatusMains statusMains,
            out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
            out MotorDimensioningStatusConstraints statusConstraints)
        {
            // -1 stands for no selected or assumed converter series. This is the value used later
            // for the DC link voltage lookup.
            selectedOrAssumedFcSeriesId = -1;
            statusSelectedFc = ValidationResult.Warning;
            statusDimSpecs = new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Warning);
            statusMains = new MotorDimensioningStatusMains(ValidationResult.Warning);
            statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Warning);
            statusConstraints = new MotorDimensioningStatusConstraints(ValidationResult.Warning);
            // Portfolio comes first. Its status is assigned by CheckPortfolio itself, so no preset
            // is needed for it.
            if (!CheckPortfolio(input, safetyChecks, out statusPortfolioSettings))
            {
                return false;
            }
            // Determine selected or suggested frequency converter for combination (depends on motor portfolio)
            if (!CheckSelectedFcSeriesId(input, out var selectedFcSeriesId, out statusSelectedFc))
            {
                return false;
            }
            // The nullable id is collapsed to -1 for the load stage. CheckConstraints below still
            // receives the original nullable id.
            selectedOrAssumedFcSeriesId = selectedFcSeriesId ?? -1;
            // Determine dimensioning specs validity flag
            if (!CheckDimSpecs(input, out statusDimSpecs))
            {
                return false;
            }
            // Determine validity flag for mains
            if (!CheckVoltageRequirements(input, out statusMains))
            {
                return false;
            }

            // Determine validity flag for ambient conditions
            if (!CheckAmbientConditions(input, out statusEnvironment))
            {
                return false;
            }

            // Determine validity flag for combination constraints
            if (!CheckConstraints(input, out statusConstraints, selectedFcSeriesId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the geared-motor check when gearbox data is present and the plain motor check
        /// otherwise. Without a portfolio checker the status becomes Irrelevant, which still goes
        /// through the same filter.
        /// </summary>
        private static bool CheckPortfolio(CalculateMotorInput input, IMotorEncoderSafetyChecks safetyChecks, out MotorDimensioningStatusPortfolioSettings statusPortfolioSettings)
        {
            if (input.GearboxProductData == null)
            {
                statusPortfolioSettings = input.PortfolioSelectionChecker?.CheckMotorAgainstAllPortfolioSettings(
                                              input.MotorProductData,
                                              input.MotorPortfolioSettings,
                                              safetyChecks) ??
                                          new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant);
            }
            else
            {
                statusPortfolioSettings = input.PortfolioSelectionChecker?.CheckGearedMotorAgainstAllPortfolioSettings(
                                              input.MotorProductData,
                                              input.GearboxProductData,
                                              input.MotorPortfolioSettings,
                                              safetyChecks) ??
                                          new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant);
            }

            // Only the summed state of all portfolio settings is filtered. The individual settings
            // remain in the status object for reporting.
            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusPortfolioSettings.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the converter provider for the series of this motor-converter combination and
        /// validates it against the relevant series list. A null series maps to -1, which
        /// CheckSelectedFcInPortfolio treats as Irrelevant. The nullable id is returned to the
        /// caller unchanged.
        /// </summary>
        private static bool CheckSelectedFcSeriesId(CalculateMotorInput input, out int? selectedFcSeriesId, out ValidationResult statusSelectedFc)
        {
            selectedFcSeriesId = input.ConverterDataProvider.GetConverterSeriesIdForCombination();
            var fcSeries = input.ConverterDataProvider.GetRelevantConverterSeriesInfos();
            var fcSeriesId = selectedFcSeriesId ?? -1;
            statusSelectedFc = CheckSelectedFcInPortfolio(fcSeriesId, fcSeries);
            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusSelectedFc, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ids of zero or below, and a null list, give Irrelevant. Otherwise the result is Ok if
        /// some listed series has the id, and Warning if none does, which includes an empty list.
        /// Example: id 7 with series {3, 7} is Ok, id 5 is Warning, and id -1 is Irrelevant without
        /// looking at the list.
        /// </summary>
        public static ValidationResult CheckSelectedFcInPortfolio(int selectedFcSeriesId, IReadOnlyList<ConverterSeriesInfo> portfolioFcSeries)
        {
            var result = ValidationResult.Irrelevant;

            if (selectedFcSeriesId != -1 && selectedFcSeriesId > 0 && portfolioFcSeries != null)
            {
                result = portfolioFcSeries.Any(x => x.SeriesId == selectedFcSeriesId) ? ValidationResult.Ok : ValidationResult.Warning;
            }

            return result;
        }

        /// <summary>
        /// The dimensioning-spec checker is optional, and without it the status is Irrelevant. When
        /// present, it checks motor and brake data against the specs and the axis data.
        /// </summary>
        private static bool CheckDimSpecs(CalculateMotorInput input, out MotorDimensioningStatusDimensioningSpecs statusDimSpecs)
        {
            // BrakeProductData is passed even when null. How a missing brake is handled is left to
            // the checker.
            statusDimSpecs = input.MotorDimSpecChecks?.CheckMotorAgainstDimSpecs(
                    input.MotorProductData,
                    input.BrakeProductData,
                    input.MotorDimSpecs,
                    input.AxisDataForMotors) ??
                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant);

            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusDimSpecs.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the mains or drive-system voltage data with the motor's minimum, maximum and DC
        /// link voltage limits. OperationalData is dereferenced directly, so product data without
        /// operational data cannot pass this point.
        /// </summary>
        private static bool CheckVoltageRequirements(CalculateMotorInput input, out MotorDimensioningStatusMains statusMains)
        {
            statusMains = MotorValidationChecks.CheckMotorOrDriveSystemVoltageRequirements(input.MotorOrDriveSystemVoltageData,
                input.MotorProductData.OperationalData.MinVoltage,
                input.MotorProductData.OperationalData.MaxVoltage,
                input.MotorProductData.OperationalData.MaxDcLinkVoltage);
            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusMains.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the portfolio's ambient conditions with the motor's maximum altitude and
        /// maximum ambient temperature.
        /// </summary>
        private static bool CheckAmbientConditions(CalculateMotorInput input, out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment)
        {
            statusEnvironment = MotorValidationChecks.CheckAmbientConditions(input.MotorPortfolioSettings.AmbientConditions,
                input.MotorProductData.BasicData.MaxAltitude,
                input.MotorProductData.BasicData.MaxAmbientTemperature);
            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusEnvironment.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the motor against combination constraints using the selected converter's rated
        /// power and frame size, the nullable series id, and the allowed combinations and
        /// configuration constraints carried by the input.
        /// </summary>
        private static bool CheckConstraints(CalculateMotorInput input, out MotorDimensioningStatusConstraints statusConstraints, int? selectedFcSeriesId)
        {
            var selectedConverterPower = input.ConverterDataProvider.GetRatedPowerOfSelectedConverter();
            var converterFrameSize = input.ConverterDataProvider.GetFrameSizeOfSelectedConverter();

            statusConstraints = MotorValidationChecks.CheckConstraints(input.MotorProductData, selectedFcSeriesId,
                selectedConverterPower, converterFrameSize,
                input.CombinationsAllowed,
                input.ConfigCombinationConstraints,
                input.CheckMotorConverterCombination);

            if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusConstraints.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Evaluates the motor against the loads. If everything passes, it also computes currents,
        /// overload and print data. It returns false at the first filter rejection. The drop flag
        /// is set only for rejections by inertia ratio, thermal utilization, dynamic current or rms
        /// current, and earlier rejections leave it false. isCalculatable decides whether loads are
        /// transferred to the motor at all.
        /// </summary>
        private bool CheckLoadRequirements(CalculateMotorInput input,
                                                                    int selectedOrAssumedFcSeriesId,
                                                                    bool isCalculatable,
                                                                    out SZDouble? speedLimitFromOptions,
                                                                    out SZDouble? torqueLimitFromOptions,
                                                                    out MotorDataAdjusted adjustedData,
                                                                    out MotorDataAdjusted alternativeAdjustedData,
                                                                    out AllLoadsAtStage loadsOnMotor,
                                                                    out SZDouble motorInertia,
                                                                    out MotorCheckResults.MotorCheckAgainstLoadsResult loadCheckResults,
                                                                    out bool dropProduct,
                                                                    out MotorCurrentsForLoadsWithCourse currents,
                                                                    out MotorData4Print motorData4Print)
        {
            // These defaults only satisfy definite assignment of the out parameters. Every return
            // path below overwrites the values it has computed.
            speedLimitFromOptions = null;
            torqueLimitFromOptions = null;
            adjustedData = null;
            alternativeAdjustedData = null;
            loadsOnMotor = null;
            motorInertia = new SZDouble(0d);
            loadCheckResults = new MotorCheckResults.MotorCheckAgainstLoadsResult(
              new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Irrelevant),
              new MotorCheckResults.MotorCheckAgainstLoadcycleResult(null,
                     new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant)));
            dropProduct = false;
            currents = null;
            motorData4Print = null;

            // Cheapest check first: the raw load maxima against catalog maximum speed and torque,
            // before any curve adjustment. With no loads at all the status is Irrelevant.
            var simpleChecksStatus = CheckSimpleLoadRequirements(input.LoadsOnMotorOutput, input.MotorProductData);
            if (!input.FilterApplication.IsFilterFulfilled_Suitability(simpleChecksStatus.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                // Rejected on raw maxima. The braking ramp is marked Warning and the simple-check
                // status becomes the load status, with no dimensioning results. Adjusted data
                // stays null and the product is not flagged for dropping.
                loadCheckResults = new MotorCheckResults.MotorCheckAgainstLoadsResult(
                    new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Warning),
                    new MotorCheckResults.MotorCheckAgainstLoadcycleResult(null,
                    simpleChecksStatus));
                return false;
            }

            var useLimitFromConfigAndBrake = input.UseLimitsFromConfigAndBrake;

            // The option speed limit applies only when the input asks for config and brake limits.
            // The torque limit is always null here.
            speedLimitFromOptions = DetermineSpeedLimitFromOptions(useLimitFromConfigAndBrake, input.BrakeProductData?.CatalogData?.MaxSpeed, input.MotorConfigConsequences?.SpeedLimit, input.MotorProductData.OperationalData.MaxSpeed);
            torqueLimitFromOptions = null;

            // Adjust product data for ambient conditions
            var maxDCLinkVoltage = input.ConverterDataProvider.GetMaxDCLinkVoltage(selectedOrAssumedFcSeriesId);

            // Adjusted data supplied in the input takes precedence. Otherwise the curves are
            // adjusted for environment, voltage data, option speed limit, control mode, and the DC
            // link voltage of the selected or assumed converter series (looked up with -1 when
            // there is none).
            adjustedData = input.AdjustedMotorData ??
                            MotorEnvironmentalAdjustments.DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(input.MotorProductData, input.MotorCurveDataContent),
                                input.MotorCurveDataContent,
                                input.MotorCurveDataContentWithStf,
                                input.MotorOrDriveSystemVoltageData,
                                new MaxValuesFromOptionsForDataAdjustments(speedLimitFromOptions, torqueLimitFromOptions),
                                input.MotorDimSpecs.SelectedControlMode,
                                maxDCLinkVoltage,
                                input.MotorOrDriveSystemVoltageData.VoltageDataIsForDriveSystem);

            if (input.AlternativeMotorProductData != null) //if there not exists an alternative MotorProductData set AlternativeMotorCurveDataContent would be null
            {
                // The alternative curves are adjusted with the same motor data, voltage data,
                // limits and control mode as the main curves. Only their continuous curve reaches
                // the output.
                alternativeAdjustedData =
                        MotorEnvironmentalAdjustments.DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(input.MotorProductData, input.MotorCurveDataContent),
                                                                                 input.AlternativeMotorCurveDataContent,
                                                                                 input.MotorOrDriveSystemVoltageData,
                                                                                 new MaxValuesFromOptionsForDataAdjustments(speedLimitFromOptions, torqueLimitFromOptions),
                                                                                 input.MotorDimSpecs.SelectedControlMode,
                                                                                 maxDCLinkVoltage,
                                                                                 input.MotorOrDriveSystemVoltageData.VoltageDataIsForDriveSystem);
            }
            // Check load data against product data and adjusted data

            // Simple Checks
            if (input.LoadsOnMotorOutput?.HasLoadCycleWithSegments() == true)
            {
                // Estimates thermal utilization from the cycle's effective torque, average speed
                // and its sorted load points thinned by a minimum distance. This runs before the
                // loads are transferred to the motor, so an obviously unsuitable motor is rejected
                // early.
                var speedTorqueLoadPoints = input.LoadsOnMotorOutput.LoadCycleAtStage.LoadCycle4MaxValues.GetSortedLoadPointsReducedByMinDistance();
                var thermalLoadPointAndUtilization = EstimatedValuesCalculator.CalculateEstimatedValues(input.LoadsOnMotorOutput.LoadCycleAtStage.EffectiveWorkLoad,
                                                                                                        input.LoadsOnMotorOutput.LoadCycleAtStage.AverageWorkSpeed,
                                                                                                        input.MotorProductData,
                                                                                                        adjustedData,
                                                                                                        speedTorqueLoadPoints);
                // Rejection by the estimate leaves no dimensioning results. The estimated status
                // alone becomes the load status, and the drop flag stays false.
                if (!input.FilterApplication.IsFilterFulfilled_Suitability(thermalLoadPointAndUtilization.DimensioningStatus, SuitabilityFilterApplicationMode.Normal))
                {
                    var notOkResultAndStatus = new MotorDimensioningStatusLoadMotor(thermalLoadPointAndUtilization.DimensioningStatus);
                    loadCheckResults = new MotorCheckResults.MotorCheckAgainstLoadsResult(
                        new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Warning),
                        new MotorCheckResults.MotorCheckAgainstLoadcycleResult(null, notOkResultAndStatus));
                    return false;
                }
            }

            // Stays null when isCalculatable is false. CreateMotorOutput then falls back to the
            // combined motor inertia for the internal inertia.
            loadsOnMotor = null;

            // Motor inertia plus brake inertia plus configuration inertia, each added only when
            // present. See GetMotorInertiaWithBrakeAndConfiguration for how significance is kept.
            motorInertia = GetMotorInertiaWithBrakeAndConfiguration(input.MotorProductData.BasicData.MotorInertia, input.BrakeProductData?.CatalogData?.Inertia, input.MotorConfigConsequences?.AdditionalInertia);

            // Placeholder kept when loads are not transferred. It must contain a non-null
            // RotaryMotorDimensioningResults, because the inertia ratio and thermal filters below
            // dereference it. Its values are null, so both filters pass through.
            loadCheckResults = new MotorCheckResults.MotorCheckAgainstLoadsResult(
                new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Warning),
                new MotorCheckResults.MotorCheckAgainstLoadcycleResult(
                    new RotaryMotorDimensioningResults(),
                    new MotorDimensioningStatusLoadMotor(ValidationResult.Warning)));

            // Starts true so that a non-calculatable configuration continues to the current and
            // print stages with the placeholder result.
            var successfulLoadCalculation = true;
            // isCalculatable is derived from the environment, mains and constraints statuses by
            // the caller.
            if (isCalculatable)
            {
                // Transfers the loads at the motor output to the motor shaft, including the
                // combined motor inertia. IsPauseReduced from the product data is passed through
                // to that calculation.
                loadsOnMotor = LoadAtStageCalculatorForAllLoads.CalculateLoadsOnMotor(input.LoadsOnMotorOutput,
                                                                motorInertia,
                                                                input.MotorProductData.BasicData.IsPauseReduced);

                // Load checks
                successfulLoadCalculation = CalculateMotorResultsForLoads(loadsOnMotor,
                                                                          input.LoadsOnMotorOutput,
                                                                          input.MotorProductData,
                                                                          adjustedData,
                                                                          input.FilterApplication,
                                                                          input.MotorDimSpecs,
                                                                          out loadCheckResults);
            }

            // False means a filter rejected a check inside the load calculation. The partial
            // results are already in loadCheckResults, and the drop flag stays false.
            if (!successfulLoadCalculation)
            {
                return false;
            }

            // The inertia ratio and thermal utilization get their own numeric filters in addition
            // to the suitability filter. A null value skips the filter, and exceeding it drops the
            // product.
            if (loadCheckResults.MotorCheckAgainstLoadcycleResult.RotaryMotorDimensioningResults.InertiaRatio != null &&
                !input.FilterApplication.IsFilterFulfilled_InertiaRatio((double)loadCheckResults.MotorCheckAgainstLoadcycleResult.RotaryMotorDimensioningResults.InertiaRatio))
            {
                dropProduct = true;
                return false;
            }

            // Same pattern for thermal utilization. It is null when the thermal check did not
            // produce a usable value.
            if (loadCheckResults.MotorCheckAgainstLoadcycleResult.RotaryMotorDimensioningResults.ThermalUtilization.HasValue &&
                !input.FilterApplication.IsFilterFulfilled_ThermalUtilization((double)loadCheckResults.MotorCheckAgainstLoadcycleResult.RotaryMotorDimensioningResults.ThermalUtilization))
            {
                dropProduct = true;
                return false;
            }

            // Currents are recomputed unless the motor uses the current-map method and its
            // maximum-utilization status is Warning. Example: a current-map motor with Ok maximum
            // utilization is recomputed, one with Warning is not, and a motor using any other
            // method is always recomputed.
            var needToRecalculateCurrent = input.MotorProductData.BasicData.CurrentCalculationMethod != CurrentCalculationMethod.CurrentMap ||
                                            loadCheckResults.MotorCheckAgainstLoadcycleResult.MotorDimensioningStatusLoadMotor.Ok_Mot_WorkLoad_Max_Utilization
                                           != ValidationResult.Warning;
            // Stays null when the current block is skipped. The printed stall and rated currents
            // are then null as well.
            ICurrentCalculatorForOneSegment calculator = null;
            if (needToRecalculateCurrent && IsCurrentCalculationAllowed)
            {
                // Drive-system voltage data supplies the drive-system voltage and no DC link
                // value. Motor voltage data supplies the terminal voltage and its DC link voltage.
                double mainVoltage = input.MotorOrDriveSystemVoltageData.VoltageDataIsForDriveSystem
                    ? input.MotorOrDriveSystemVoltageData.DriveSystemVoltage
                    : input.MotorOrDriveSystemVoltageData.MotorTerminalVoltage;
                double? dcVoltage = input.MotorOrDriveSystemVoltageData.VoltageDataIsForDriveSystem
                                        ? null
                                        : input.MotorOrDriveSystemVoltageData.DcLinkVoltage as double?;

                // One current calculator for single operating points. It is shared by the
                // speed-utilization calculation here and by the printed currents at the end of
                // this method.
                calculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(dcVoltage,
                                                                                    mainVoltage,
                                                                                    input.MotorProductData,
                                                                                    adjustedData,
                                                                                    CurrentMap);
                // Null means no utilization could be determined, which is treated as Warning
                // below.
                double? utilizationCurrentMax = SpeedUtilizationCalculator.GetSpeedUtilization(calculator, loadsOnMotor);
                // Mapping: null gives Warning, and zero or below stays Irrelevant. Above zero, the
                // result is Ok when 100 is greater than or equal to the utilization (compared
                // through Compare.Double with the extra argument 3), otherwise Warning. Example:
                // 85 gives Ok, 120 gives Warning.
                var ok_Mot_I_Max_Dynamic = ValidationResult.Irrelevant;
                if (utilizationCurrentMax.HasValue)
                {
                    if (Compare.Double.IsGreater(utilizationCurrentMax.Value, 0.0))
                    {
                        ok_Mot_I_Max_Dynamic = Compare.Double.IsGreaterOrEqual(100.0, utilizationCurrentMax.Value, 3)
                                                   ? ValidationResult.Ok
                                                   : ValidationResult.Warning;
                    }
                }
                else
                {
                    ok_Mot_I_Max_Dynamic = ValidationResult.Warning;
                }

                // Builds a new load result carrying the speed-utilization status and value. The
                // earlier load results are taken over from the previous object.
                loadCheckResults = MotorCheckResults.MotorCheckAgainstLoadsResult.CreateCopyWithSpeedUtilizationData(loadCheckResults, ok_Mot_I_Max_Dynamic, utilizationCurrentMax);

                // A dynamic current rejection drops the product. The copy above already holds the
                // status for reporting.
                if (!input.FilterApplication.IsFilterFulfilled_Suitability(ok_Mot_I_Max_Dynamic, SuitabilityFilterApplicationMode.Normal))
                {
                    dropProduct = true;
                    return false;
                }

                // The current course over the load cycle. It feeds the overload calculation and is
                // also returned as the currents output.
                currents = MotorCurrentsCalculator.CalculateMotorCurrentsWithCourse(IsCurrentCalculationAllowed,
                                                                  mainVoltage,
                                                                  dcVoltage,
                                                                  loadsOnMotor,
                                                                  input.MotorProductData,
                                                                  adjustedData,
                                                                  CurrentMap,
                                                                  SystemicStallCurrent);

                // The overload model is given the ambient temperature, except for water-cooled
                // motors, which get the coolant temperature.
                double ambientTemperature = input.MotorPortfolioSettings.AmbientConditions.CommonConditions.AmbientTemperature;
                if (input.MotorProductData.BasicData.CoolingMethod == CoolingMethod.WaterCooling) // Heatsink/FfC
                {
                    ambientTemperature = input.MotorPortfolioSettings.AmbientConditions.CommonConditions.CoolantTemperature;
                }

                // The factory selects the overload calculator by the motor's OverloadCheckMethod.
                // All three input models are built every time, although only the selected one is
                // used. currents.CurrentCourse is read without a null check, so the current-course
                // calculation must return an object.
                var overloadCalculator = new MotorOverloadCalculatorFactory(input.MotorProductData.OperationalData.OverloadCheckMethod,
                                                                            currents.CurrentCourse,
                                                                            loadsOnMotor?.LoadCycleAtStage?.DeltaT,
                                                                            input.MotorProductData.OperationalData.StallCurrent?.Value,
                                                                            new OverloadCalcInputSinamicsModel1(input.MotorProductData.BasicData.WindingTempErrorLimit?.Value,
                                                                                                                input.MotorProductData.BasicData.WindingTimeConstant?.Value,
                                                                                                                ambientTemperature),
                                                                            new OverloadCalcInputMiControl(input.MotorProductData.OperationalData.MaxCurrent.Value,
                                                                                                           input.MotorProductData.OperationalData.MaxCurrentTimeConstant?.Value),
                                                                            new OverloadCalcInputIdtK4(input.MotorProductData.OperationalData.MaxCurrent.Value,
                                                                                                       input.MotorProductData.OperationalData.K4HeatingFactor?.Value,
                                                                                                       input.MotorProductData.OperationalData.K4CoolingFactor?.Value)).CreateOverloadCalculator();

                // The first tuple item is the rms current status and the second is the overload
                // result stored with it.
                var ret = overloadCalculator.CalculateOverload();
                var ok_Mot_I_rms_Dynamic = ret.Item1;
                var overloadResult = ret.Item2;

                // As with the speed utilization, the overload data is added to a copy of the load
                // result before filtering, so a rejected product still reports it.
                loadCheckResults = MotorCheckResults.MotorCheckAgainstLoadsResult.CreateCopyWithOverloadUtilizationData(loadCheckResults, ok_Mot_I_rms_Dynamic, overloadResult);
                if (!input.FilterApplication.IsFilterFulfilled_Suitability(ok_Mot_I_rms_Dynamic, SuitabilityFilterApplicationMode.Normal))
                {
                    dropProduct = true;
                    return false;
                }
            }

            // Print data is computed on every successful path, including when the current block
            // was skipped. In that case the calculator is null and only the torque, speed and
            // power values are filled.
            var motorDataAdjusted4Print = CalculateMotorDataAdjusted4Print(input.MotorProductData.OperationalData.RatedSpeed.Value,
                    adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor,
                    MotorEnvironmentalAdjustments.GetCorrectionFactorHorizontal4ContinuousCurve(),
                    calculator);
            // The maximum speed without VPM is chosen by the environmental adjustments from the DC
            // link voltage and the two speed values stored in the product data.
            var maxSpeedWithoutVpm = MotorEnvironmentalAdjustments.DetermineMaxSpeedWithoutVpmFromProductData(maxDCLinkVoltage,
                input.MotorProductData.OperationalData.MaxSpeedInv_410,
                input.MotorProductData.OperationalData.MaxSpeedInv_820);

            motorData4Print = new MotorData4Print(motorDataAdjusted4Print, maxSpeedWithoutVpm);

            return true;
        }
        /// <summary>
        /// Derives printable rated values from the adjusted continuous curve. Static torque is the
        /// curve's first point, and rated speed is catalog rated speed times the horizontal
        /// correction factor. Rated torque is read from the curve at that speed, and power and
        /// current follow from speed and torque. Example: rated speed 3000 with factor 0.9 gives
        /// 2700, and rated torque is the curve value at 2700.
        /// </summary>
        internal static MotorDataAdjusted4Print CalculateMotorDataAdjusted4Print(double ratedSpeed,
                                                                                 ICurve2DAccessor continuousCurveAdjusted,
                                                                                 double correctionFactorHorizontal4ContinuousCurve,
                                                                                 ICurrentCalculatorForOneSegment currentCalculator)
        {
            // Null when the curve is null, empty or yields no points. In that case the stall
            // current is not computed.
            var staticTorqueAdjusted = CalculateAdjustedStaticTorque_M_0(continuousCurveAdjusted);
            SZDouble? ratedStallCurrent = null;
            if (staticTorqueAdjusted != null)
            {
                // Stall current is the current at speed zero with the static torque. It is null
                // without a current calculator.
                ratedStallCurrent = CalculateRatedStallCurrent_I_0(staticTorqueAdjusted.Value.Value, currentCalculator);
            }
            var ratedSpeedAdjusted = CalculateRatedSpeed_n_rated(ratedSpeed, correctionFactorHorizontal4ContinuousCurve);
            SZDouble? ratedPowerAdjusted = null;
            SZDouble? ratedTorqueAdjusted = null;
            SZDouble? ratedCurrentAdjusted = null;
            // Rated torque depends on the adjusted rated speed, so power and current are computed
            // only when the curve lookup succeeds.
            ratedTorqueAdjusted = CalculateRatedTorque_M_rated(ratedSpeedAdjusted.Value, continuousCurveAdjusted);
            if (ratedTorqueAdjusted != null)
            {
                ratedPowerAdjusted = CalculateRatedPower_P_rated(ratedSpeedAdjusted.Value, ratedTorqueAdjusted.Value.Value);
                ratedCurrentAdjusted = CalculateRatedCurrent_I_rated(ratedSpeedAdjusted.Value, ratedTorqueAdjusted.Value.Value, currentCalculator);
            }

            return new MotorDataAdjusted4Print(staticTorqueAdjusted,
                                                ratedStallCurrent,
                                                ratedPowerAdjusted,
                                                ratedSpeedAdjusted,
                                                ratedTorqueAdjusted,
                                                ratedCurrentAdjusted);
        }
        /// <summary>
        /// Current at standstill (speed 0) with the adjusted static torque. It is null when there
        /// is no calculator or the calculator returns no value for that point.
        /// </summary>
        internal static SZDouble? CalculateRatedStallCurrent_I_0(double staticTorqueAdjusted, ICurrentCalculatorForOneSegment currentCalculator)
        {
            if (currentCalculator == null)
            {
                return null;
            }

            var ratedStallCurrent = currentCalculator.GetCurrentForSegment(0d, staticTorqueAdjusted, false);
            if (ratedStallCurrent == null)
            {
                return null;
            }

            return new SZDouble(ratedStallCurrent.Value);
        }

        /// <summary>
        /// Current at the adjusted rated speed and torque. Null handling is the same as for the
        /// stall current.
        /// </summary>
        internal static SZDouble? CalculateRatedCurrent_I_rated(double ratedSpeedAdjusted, double ratedTorqueAdjusted, ICurrentCalculatorForOneSegment currentCalculator)
        {
            if (currentCalculator == null)
            {
                return null;
            }

            var ratedCurrent = currentCalculator.GetCurrentForSegment(ratedSpeedAdjusted, ratedTorqueAdjusted, false);
            if (ratedCurrent == null)
            {
                return null;
            }

            return new SZDouble(ratedCurrent.Value);
        }

        /// <summary>
        /// A linear scaling: 1500 with factor 1.2 gives 1800. The factor comes from the
        /// environmental adjustments of the continuous curve.
        /// </summary>
        internal static SZDouble CalculateRatedSpeed_n_rated(double ratedSpeed, double correctionFactorHorizontal4ContinuousCurve)
        {
            var ratedSpeedAdjusted = ratedSpeed * correctionFactorHorizontal4ContinuousCurve;
            return new SZDouble(ratedSpeedAdjusted);
        }

        /// <summary>
        /// Always returns a value despite the nullable return type. The conversion from speed and
        /// torque is done by SZMath.PowerFromTorque.
        /// </summary>
        internal static SZDouble? CalculateRatedPower_P_rated(double ratedSpeedAdjusted, double ratedTorqueAdjusted)
        {
            return new SZDouble(SZMath.PowerFromTorque(ratedSpeedAdjusted, ratedTorqueAdjusted));
        }

        /// <summary>
        /// Returns null for a missing or empty curve, or when TryGetYFromX cannot produce a value
        /// at the adjusted rated speed. The speed is passed as both x arguments.
        /// </summary>
        internal static SZDouble? CalculateRatedTorque_M_rated(double ratedSpeedAdjusted, ICurve2DAccessor continuousCurveAdjusted)
        {
            if (continuousCurveAdjusted == null)
            {
                return null;
            }

            if (continuousCurveAdjusted.GetPointCount() == 0)
            {
                return null;
            }

            var gotValue = continuousCurveAdjusted.TryGetYFromX(ratedSpeedAdjusted, ratedSpeedAdjusted, out double ratedTorquedAdjusted);
            if (!gotValue)
            {
                return null;
            }

            return new SZDouble(ratedTorquedAdjusted);
        }

        /// <summary>
        /// Static torque is taken as the Y value of the first point returned by GetPoints. A null
        /// or empty curve, or a null point list, gives null.
        /// </summary>
        internal static SZDouble? CalculateAdjustedStaticTorque_M_0(ICurve2DAccessor continuousCurveAdjusted)
        {
            if (continuousCurveAdjusted == null)
            {
                return null;
            }

            if (continuousCurveAdjusted.GetPointCount() == 0)
            {
                return null;
            }

            var continuousCurvePoints = continuousCurveAdjusted.GetPoints();

            if (continuousCurvePoints == null)
            {
                return null;
            }

            return new SZDouble(continuousCurvePoints[0].Y);
        }


        /// <summary>
        /// Builds the raw maxima for the first cheap check. Load-cycle maxima take precedence over
        /// load characteristics. With neither, both maxima stay null and are passed on as null. A
        /// null load object gives Irrelevant without calling the check.
        /// </summary>
        private MotorDimensioningStatusLoadMotor CheckSimpleLoadRequirements(AllLoadsAtStage rawLoad, MotorProductData motorProductData)
        {
            if (rawLoad == null)
            {
                return new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant);
            }

            double? maxSpeed = null;
            double? maxTorque = null;
            if (rawLoad.HasLoadCycleWithSegments())
            {
                maxSpeed = rawLoad.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed;
                maxTorque = rawLoad.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
            }
            else if (rawLoad.LoadCharacteristics != null)
            {
                maxSpeed = rawLoad.LoadCharacteristics.AbsMaxWorkSpeedPoint.X;
                maxTorque = rawLoad.LoadCharacteristics.AbsMaxWorkLoadPoint.Y;
            }

            return MotorValidationChecks.CheckSimpleLoadRequirements(maxSpeed, maxTorque,
                motorProductData.OperationalData.MaxSpeed,
                motorProductData.OperationalData.MaxTorque);
        }

        /// <summary>
        /// Runs the load-cycle or load-characteristics checks and then the electrical braking ramp
        /// check. It returns false when a filter rejects any of them, and always fills the combined
        /// result. Null loads mean nothing can be checked, so everything is Irrelevant and the
        /// result counts as success.
        /// </summary>
        private bool CalculateMotorResultsForLoads(AllLoadsAtStage loadsOnMotor,
                                                                        AllLoadsAtStage loadsOnMotorOutput,
                                                                        MotorProductData motorProductData,
                                                                        MotorDataAdjusted adjustedData,
                                                                        IFilterApplication suitabilityApp,
                                                                        MotorDimensioningSpecifications motorDimSpecs,
                                                                        out MotorCheckResults.MotorCheckAgainstLoadsResult loadChecksResultsAndStatus)
        {
            var loadResultsAndStatus = new MotorResultsAndStatusLoad(
                new RotaryMotorDimensioningResults(),
               new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant));

            List<CurvePoint2D> envelopeCurve = null;
            MotorTimeCurves timeCurves = null;

            if (loadsOnMotor == null)
            {
                loadChecksResultsAndStatus = new MotorCheckResults.MotorCheckAgainstLoadsResult(
                    new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Irrelevant),
                    new MotorCheckResults.MotorCheckAgainstLoadcycleResult(loadResultsAndStatus.DimensioningResults, loadResultsAndStatus.DimensioningStatusLoad));
                return true;
            }

            var loadSuccessfullyCalculated = true;
            // Only load cycles with segments produce an envelope curve and time curves. Load
            // characteristics leave both null.
            if (loadsOnMotor.HasLoadCycleWithSegments())
            {
                loadSuccessfullyCalculated = CalculateMotorResultsForLoadCycle(loadsOnMotor, motorProductData, adjustedData,
                    suitabilityApp, motorDimSpecs, out loadResultsAndStatus);
                envelopeCurve = LoadCurveBuilder.GetEnvelopeCurve(loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues);

                // The two stages are taken from the motor-side and the output-side transmission
                // chains. The builder gets nulls for both when no load data provider was injected.
                var stageWithOnlyRotaryMotor = LoadDataProvider?.GetLoadCycleAtMotorShaft(loadsOnMotor.TransmissionChain);
                var stageWithMovingLoad = LoadDataProvider?.GetLoadCycleAtMotorShaft(loadsOnMotorOutput.TransmissionChain);
                timeCurves = TimeCurveBuilder.GetTimeCurveInfos(stageWithOnlyRotaryMotor, stageWithMovingLoad, false);
            }
            else if (loadsOnMotor.LoadCharacteristics != null)
            {
                loadSuccessfullyCalculated = CalculateMotorResultsForLoadCharacteristics(loadsOnMotor, motorProductData,
                    adjustedData, suitabilityApp, out loadResultsAndStatus);
            }

            // Built before success is known, so the failing path below still carries the partial
            // dimensioning results, the envelope curve and the time curves.
            var checkResults = new MotorCheckResults.MotorCheckAgainstLoadcycleResult(loadResultsAndStatus.DimensioningResults, loadResultsAndStatus.DimensioningStatusLoad, envelopeCurve, timeCurves);

            // When the load checks fail, the braking ramp is not evaluated and is reported as
            // Irrelevant.
            if (!loadSuccessfullyCalculated)
            {
                loadChecksResultsAndStatus = new MotorCheckResults.MotorCheckAgainstLoadsResult(
                    new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(ValidationResult.Irrelevant),
                    checkResults);
                return false;
            }

            // The braking ramp runs last and can still turn a successful load check into a
            // failure. Its result is stored in the output in either case.
            loadSuccessfullyCalculated = CalculateMotorResultsForBrakingRamp(loadsOnMotor, motorProductData, adjustedData,
                suitabilityApp, out var brakingRampResultAndStatus);

            loadChecksResultsAndStatus = new MotorCheckResults.MotorCheckAgainstLoadsResult(
            brakingRampResultAndStatus, checkResults);

            if (!loadSuccessfullyCalculated)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the continuous curve at the thermal load point's speed; when the lookup fails
        /// that point is null. A missing utilization means Warning. Otherwise the status comes from
        /// DetermineValidationResult against 100, and the utilization value is kept only when that
        /// status is Ok or Warning.
        /// </summary>
        private ThermalCheckResults GetThermalCheckResults(ICurve2DAccessor continuousCurveAccessor, ThermalLoadPointAndUtilization loadPointAndUtilization)
        {
            ValidationResult okThermalUtilization;
            var thermalLoadPoint = new CurvePoint2D(loadPointAndUtilization.AverageWorkSpeed, loadPointAndUtilization.EffectiveWorkLoad);
            CurvePoint2D contCurvePointAtThermalLoadPoint = continuousCurveAccessor.TryGetYFromX(thermalLoadPoint.X, thermalLoadPoint.X, out double contY)
                ? new CurvePoint2D(thermalLoadPoint.X, contY)
                : null;
            double? thermalUtilization = null;
            if (loadPointAndUtilization.Utilization != null)
            {
                okThermalUtilization = DetermineValidationResult.Determine((double)loadPointAndUtilization.Utilization, 100);
                if (okThermalUtilization == ValidationResult.Ok || okThermalUtilization == ValidationResult.Warning || okThermalUtilization == ValidationResult.Warning)
                {
                    thermalUtilization = loadPointAndUtilization.Utilization;
                }
            }
            else
            {
                okThermalUtilization = ValidationResult.Warning;
            }
            return new ThermalCheckResults(thermalLoadPoint, contCurvePointAtThermalLoadPoint, thermalUtilization, okThermalUtilization);
        }

        /// <summary>
        /// Utilization at the peak point is 100 times the peak torque divided by the maximum-curve
        /// torque at the same speed. Example: 30 against 40 gives 75. The status stays Warning when
        /// the calculator returned no maximum utilization. The peak load point is read without a
        /// null check.
        /// </summary>
        private MaxPossibleWorkLoadCheckResults GetMaxPossibleTorqueCheckResults(AllLoadsAtStage loadsOnMotor, ICurve2DAccessor maxCurveAccessor, Utilization utilizationOfMaxPossibleTorque)
        {
            CurvePoint2D peakLoadPoint = loadsOnMotor.GetPeakLoadPointFromStandardLoads();
            var okTorqueMaxUtilization = ValidationResult.Warning;
            if (utilizationOfMaxPossibleTorque.MaxUtilization != null)
            {
                okTorqueMaxUtilization = DetermineValidationResult.Determine((double)utilizationOfMaxPossibleTorque.MaxUtilization, 100);
            }

            CurvePoint2D maxCurvePoint = null;
            double? utilizationAtPeakLoadPoint = null;
            if (maxCurveAccessor.TryGetYFromX(peakLoadPoint.X, peakLoadPoint.X, out double maxPointY))
            {
                maxCurvePoint = new CurvePoint2D(peakLoadPoint.X, maxPointY);
                utilizationAtPeakLoadPoint = 100.0 * (peakLoadPoint.Y / maxCurvePoint.Y);
            }

            return new MaxPossibleWorkLoadCheckResults(peakLoadPoint,
                                                       maxCurvePoint,
                                                       utilizationOfMaxPossibleTorque,
                                                       utilizationAtPeakLoadPoint,
                                                       okTorqueMaxUtilization);
        }

        /// <summary>
        /// The ratio is external inertia divided by internal inertia, formed only when the external
        /// inertia is above zero. Example: 30 over 10 gives 3. The limit check runs only when both
        /// ratio and limit exist, using the limit as the lower bound and double.MaxValue as the
        /// upper bound. Otherwise the status stays Irrelevant.
        /// </summary>
        internal static MassInertiaRatioCheckResults GetMassInertiaRatioCheckResults(AllLoadsAtStage loadsOnMotor, SZDouble? inertiaRatioLimit)
        {
            double? sumExternalInertia = null;
            double? inertiaRatio = null;
            var okMassInertiaRatio = ValidationResult.Irrelevant;

            if (Compare.Double.IsGreater(loadsOnMotor.ExternalInertia, 0.0))
            {
                sumExternalInertia = loadsOnMotor.ExternalInertia;
                inertiaRatio = loadsOnMotor.ExternalInertia / loadsOnMotor.InternalInertia;
            }

            if (inertiaRatio != null && inertiaRatioLimit != null)
            {
                okMassInertiaRatio = DetermineValidationResult.Determine((double)inertiaRatio, inertiaRatioLimit.Value.Value, double.MaxValue);
            }

            return MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults(sumExternalInertia, inertiaRatio, okMassInertiaRatio);
        }
        /// <summary>
        /// Combines the check results into the dimensioning results and one load status. The status
        /// takes thermal, mechanical torque, maximum torque, speed, inertia ratio and static
        /// thermal in that order, with the last two fixed as Irrelevant.
        /// </summary>
        private MotorResultsAndStatusLoad BuildMotorResultsAndStatusLoad(AllLoadsAtStage loadsOnMotor,
                                                          MotorProductData motorProductData,
                                                          ThermalCheckResults thermalCheckResults,
                                                          MaxPossibleWorkLoadCheckResults maxPossibleTorqueCheckResults,
                                                          MassInertiaRatioCheckResults massInertiaRatioCheckResults,
                                                          MotorLoadSimpleChecksStatus simpleChecksStatus,
                                                          ValidationResult statusStaticTorqueThermal,
                                                          double? maxStaticLoadTorqueAtLowSpeed)
        {
            var dimensioningResults = BuildRotaryMotorDimensioningResults(thermalCheckResults,
                                                                      maxPossibleTorqueCheckResults,
                                                                      loadsOnMotor,
                                                                      massInertiaRatioCheckResults,
                                                                      motorProductData.OperationalData.Allow_vpm,
                                                                      maxStaticLoadTorqueAtLowSpeed);
            var testsStatus = new MotorDimensioningStatusLoadMotor(thermalCheckResults.OkThermalUtilization,
                                                              simpleChecksStatus.Ok_Mot_Torque_Max_Mechanic,
                                                              maxPossibleTorqueCheckResults.OkTorqueMaxUtilization,
                                                              simpleChecksStatus.Ok_Mot_Speed_Max,
                                                              massInertiaRatioCheckResults.OkMassInertiaRatio,
                                                              statusStaticTorqueThermal,
                                                              ValidationResult.Irrelevant,
                                                              ValidationResult.Irrelevant);

            return new MotorResultsAndStatusLoad(dimensioningResults, testsStatus);
        }

        /// <summary>
        /// Copies the check results into one results object. Speed at maximum possible torque is
        /// stored as an absolute value, or 0 when missing. Speed utilization starts null and is
        /// filled later by copy, and DimensionedByEffectiveTorque is true only for load cycles with
        /// segments.
        /// </summary>
        private RotaryMotorDimensioningResults BuildRotaryMotorDimensioningResults(ThermalCheckResults thermalCheckResults,
                                                            MaxPossibleWorkLoadCheckResults maxPossibleTorqueCheckResults,
                                                            AllLoadsAtStage loadsAtStage,
                                                            MassInertiaRatioCheckResults massInertiaRatioCheckResults,
                                                            bool? isVpmAllowed,
                                                            double? maxStaticLoadTorqueAtLowSpeed)
        {
            var dimResults = new RotaryMotorDimensioningResults
            {
                ThermalLoadPoint = thermalCheckResults.ThermalLoadPoint,
                ContinuousCurvePointAtThermalLoadPoint = thermalCheckResults.ContinuousCurvePointAtThermalLoadPoint,
                ThermalUtilization = thermalCheckResults.ThermalUtilization,
                PeakLoadPoint = maxPossibleTorqueCheckResults.PeakLoadPoint,
                MaxCurvePointAtPeakLoadPoint = maxPossibleTorqueCheckResults.MaxCurvePointAtPeakLoadPoint,
                UtilizationAtPeakLoadPoint = maxPossibleTorqueCheckResults.UtilizationAtPeakLoadPoint,
                UtilizationOfMaxPossibleTorque = maxPossibleTorqueCheckResults.UtilizationOfMaxPossibleTorque.MaxUtilization,
                MaxPossibleTorque = maxPossibleTorqueCheckResults.UtilizationOfMaxPossibleTorque.TorqueAtMaxUtilization,
                SpeedAtMaxPossibleTorque = Math.Abs(maxPossibleTorqueCheckResults.UtilizationOfMaxPossibleTorque.SpeedAtMaxUtilization ?? 0.0),
                AvailabeMaxPossibleTorque = maxPossibleTorqueCheckResults.MaxPossibleTorqueAvailable,
                AvailablePeakLoad = maxPossibleTorqueCheckResults.PeakLoadAvailable,
                AvailableThermalTorque = thermalCheckResults.AvailableThermalTorque,
                MaxLoadTorque = loadsAtStage?.GetPeakLoadPointFromStandardLoads()?.Y,
                MaxLoadSpeed = loadsAtStage?.GetMaxWorkSpeed(),
                SpeedAtMaxTorque = loadsAtStage?.GetPeakLoadPointFromStandardLoads()?.X,
                InertiaRatio = massInertiaRatioCheckResults.InertiaRatio,
                SumOfExternalInertia = massInertiaRatioCheckResults.SumOfExternalInertia,
                IsVpmAllowed = isVpmAllowed,
                MaxStaticLoadTorqueAtLowSpeed = maxStaticLoadTorqueAtLowSpeed,
                SpeedUtilization = null,
                DimensionedByEffectiveTorque = loadsAtStage?.HasLoadCycleWithSegments() ?? false,
                OverloadResults = new DimensioningResultsOverload()
            };

            return dimResults;
        }

        /// <summary>
        /// Runs the simple and static-thermal checks, then the thermal check, then the maximum
        /// possible torque check, stopping at the first filter rejection. Checks not reached are
        /// filled with Warning placeholders. The inertia ratio is always reported as Irrelevant on
        /// this path.
        /// </summary>
        private bool CalculateMotorResultsForLoadCharacteristics(AllLoadsAtStage loadsOnMotor,
            MotorProductData motorProductData,
            MotorDataAdjusted adjustedData,
            IFilterApplication suitabilityApp,
            out MotorResultsAndStatusLoad loadResultsAndStatus)
        {
            // calculates the results and status for load-characteristics
            var simpleChecksStatus = SimpleChecks.PerformSimpleLoadChecks(
                adjustedData.MaxTorque,
                adjustedData.MaxSpeedWithVpm,
                loadsOnMotor.LoadCharacteristics.AbsMaxWorkLoadPoint.Y,
                loadsOnMotor.LoadCharacteristics.AbsMaxWorkSpeedPoint.X);

            (var thermalStaticTorqueResult, var maxStaticLoadTorqueAtLowSpeed) =
                SimpleChecks.PerformThermalStaticTorqueCheck(loadsOnMotor, motorProductData, adjustedData);

            // Check if some tests can be performed
            var sumState = SumStateCalculator.GetSumState(new List<ValidationResult>()
            {
                simpleChecksStatus.SumState,
                thermalStaticTorqueResult,
            });
            // Both the simple-check sum and the static thermal status are combined into one state,
            // so either alone can stop the evaluation here.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(sumState, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      new ThermalCheckResults(null, null, null, ValidationResult.Warning),
                                                                      new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1, null), null, ValidationResult.Warning),
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            // thermal check
            ThermalCheckResults thermalCheckResults = default;
            // The thermal calculator works on the adjusted continuous curve, so environmental
            // derating already shows up in the thermal utilization.
            var thermalCalculator = new ThermalLoadCalculator(new ThermalUtilizationCalculator(
                                                                  adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor));

            // Steady-state thermal load point from the relevant base-load curve points and the
            // additional base-load points. Overload points are not included here.
            var thermalLoadPointAndUtilizationForSteadyState = thermalCalculator.CalculateThermalLoadPointAndUtilization(
                loadsOnMotor.LoadCharacteristics.RelevantBaseloadCurvePoints,
                loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints);

            // Thermal results are kept on every later exit, so a maximum-torque rejection still
            // reports the thermal load point and utilization.
            thermalCheckResults = GetThermalCheckResults(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor, thermalLoadPointAndUtilizationForSteadyState);

            if (!suitabilityApp.IsFilterFulfilled_Suitability(thermalCheckResults.OkThermalUtilization, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      thermalCheckResults,
                                                                      new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1, null), null, ValidationResult.Warning),
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            //max possible torque check
            var utilizationOfMaxPossibleLoad = MaxLoadCalculator.CalculateUtilizationOfMaxPossibleLoad(
                adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
                loadsOnMotor.LoadCharacteristics.RelevantBaseloadCurvePoints,
                loadsOnMotor.LoadCharacteristics.RelevantOverloadCurvePoints,
                loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints,
                loadsOnMotor.LoadCharacteristics.AdditionalOverloadPoints);

            // The maximum possible torque uses base-load and overload points, both curve and
            // additional, against the adjusted maximum curve.
            var maxPossibleTorqueCheckResults = GetMaxPossibleTorqueCheckResults(loadsOnMotor,
                                                                                 adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
                                                                                 utilizationOfMaxPossibleLoad);

            // A rejection here still returns the full maximum-torque results, so the peak point
            // and its utilization can be shown.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(maxPossibleTorqueCheckResults.OkTorqueMaxUtilization, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      thermalCheckResults,
                                                                      maxPossibleTorqueCheckResults,
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            // all checks could be performed
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                  motorProductData,
                                                                  thermalCheckResults,
                                                                  maxPossibleTorqueCheckResults,
                                                                  MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                  simpleChecksStatus,
                                                                  thermalStaticTorqueResult,
                                                                  maxStaticLoadTorqueAtLowSpeed);
            return true;
        }

        /// <summary>
        /// Same sequence as for load characteristics, with the inertia ratio check added at the
        /// end. The static thermal check is not performed for load cycles and stays Irrelevant.
        /// ThermalTimeConstant is dereferenced with .Value, so cycle-based evaluation requires it
        /// in the product data.
        /// </summary>
        private bool CalculateMotorResultsForLoadCycle(AllLoadsAtStage loadsOnMotor,
            MotorProductData motorProductData,
            MotorDataAdjusted adjustedData,
            IFilterApplication suitabilityApp,
            MotorDimensioningSpecifications motorDimSpecs,
            out MotorResultsAndStatusLoad loadResultsAndStatus)
        {
            // calculates the results and status for the load cycle
            var simpleChecksStatus = SimpleChecks.PerformSimpleLoadChecks(
                adjustedData.MaxTorque,
                adjustedData.MaxSpeedWithVpm,
                loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad,
                loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed);

            // Fixed as Irrelevant so that the combined state below depends only on the simple
            // checks.
            var thermalStaticTorqueResult = ValidationResult.Irrelevant;
            double? maxStaticLoadTorqueAtLowSpeed = null;

            // Check if some tests can be performed
            var sumState = SumStateCalculator.GetSumState(new List<ValidationResult>()
            {
                simpleChecksStatus.SumState,
                thermalStaticTorqueResult,
            });
            // Same combination as on the characteristics path, kept so that both paths filter the
            // same kind of state.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(sumState, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      new ThermalCheckResults(null, null, null, ValidationResult.Warning),
                                                                      new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1, null), null, ValidationResult.Warning),
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            // thermal check
            var thermalCalculator = new ThermalLoadCalculator(new ThermalUtilizationCalculator(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor));

            // Thermal utilization over the cycle's segments and time step, using the thermal time
            // constant, its factor and the optional static thermal speed.
            var thermalLoadPointAndUtilization = thermalCalculator.CalculateThermalLoadPointAndUtilization(
                loadsOnMotor.LoadCycleForThermalCalculations.LoadSegments,
                loadsOnMotor.LoadCycleForThermalCalculations.DeltaT,
                motorProductData.BasicData.ThermalTimeConstant.Value,
                motorProductData.BasicData.ThermalTimeConstantFactor,
                motorProductData.OperationalData.StaticSpeedThermal?.Value);
            // The thermal load point is formed from average speed and effective torque, as
            // GetThermalCheckResults builds it.
            var thermalCheckResults = GetThermalCheckResults(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor, thermalLoadPointAndUtilization);

            // Rejection by thermal utilization. The maximum-torque placeholder carries index -1
            // and Warning.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(thermalCheckResults.OkThermalUtilization, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      thermalCheckResults,
                                                                      new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1, null), null, ValidationResult.Warning),
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            //max possible torque check
            var maxPossibleTorqueCheckResults = GetMaxPossibleTorqueCheckResults(loadsOnMotor,
                                                                                 adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
                                                                                 MaxLoadCalculator.CalculateUtilizationOfMaxPossibleLoad(
                                                                                        adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
                                                                                        loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues));

            // The maximum possible torque here uses only the cycle's load points for maximum
            // values against the adjusted maximum curve.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(maxPossibleTorqueCheckResults.OkTorqueMaxUtilization, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      thermalCheckResults,
                                                                      maxPossibleTorqueCheckResults,
                                                                      MassInertiaRatioCheckResults.CreateMassInertiaRatioCheckResults4StatusIrrelevant(),
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            //mass inertia ratio
            var massInertiaRatioCheckResults = GetMassInertiaRatioCheckResults(loadsOnMotor, motorDimSpecs.InertiaRatioLimit);
            // The inertia ratio is the last check. A rejection here still reports every earlier
            // result, and the numeric inertia-ratio filter in CheckLoadRequirements also sees the
            // ratio.
            if (!suitabilityApp.IsFilterFulfilled_Suitability(massInertiaRatioCheckResults.OkMassInertiaRatio, SuitabilityFilterApplicationMode.Normal))
            {
                loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                      motorProductData,
                                                                      thermalCheckResults,
                                                                      maxPossibleTorqueCheckResults,
                                                                      massInertiaRatioCheckResults,
                                                                      simpleChecksStatus,
                                                                      thermalStaticTorqueResult,
                                                                      maxStaticLoadTorqueAtLowSpeed);
                return false;
            }

            // all checks could be performed
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor,
                                                                  motorProductData,
                                                                  thermalCheckResults,
                                                                  maxPossibleTorqueCheckResults,
                                                                  massInertiaRatioCheckResults,
                                                                  simpleChecksStatus,
                                                                  thermalStaticTorqueResult,
                                                                  maxStaticLoadTorqueAtLowSpeed);
            return true;
        }
        /// <summary>
        /// Checks the electrical braking ramp as one operating point. Without a ramp, all statuses
        /// are Irrelevant and the method succeeds. Otherwise the simple torque and speed checks run
        /// first, then the utilization of the braking load against the adjusted maximum curve.
        /// </summary>
        private bool CalculateMotorResultsForBrakingRamp(AllLoadsAtStage loadsOnMotor,
                                                        MotorProductData motorProductData,
                                                        MotorDataAdjusted adjustedData,
                                                        IFilterApplication suitabilityApp,
                                                        out MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult brakingRampCheckStatus)
        {
            // Irrelevant defaults describe the case of no braking ramp, which is returned just
            // below.
            ValidationResult okBrakingRampTorqueMechanic = ValidationResult.Irrelevant;
            ValidationResult okBrakingRampSpeedMax = ValidationResult.Irrelevant;
            ValidationResult okBrakingRampUtilization = ValidationResult.Irrelevant;

            double? utilizationBrakingRampUtilization = null;

            // Assigned up front so the out parameter holds the all-Irrelevant result when there is
            // no ramp.
            brakingRampCheckStatus = new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(null, okBrakingRampTorqueMechanic, okBrakingRampSpeedMax, okBrakingRampUtilization, utilizationBrakingRampUtilization);

            if (loadsOnMotor.ElectricalBrakingRamp == null)
            {
                // Is OK to have no braking ramp values. It then behaves that all tests are Irrelevant
                return true;
            }

            // A peak braking point is recorded only for a positive braking load. A zero or
            // negative load leaves it null, while the checks below still run with that load.
            CurvePoint2D peakBrakingLoadPoint = null;
            if (loadsOnMotor.ElectricalBrakingRamp.BrakingLoad > 0.0)
            {
                peakBrakingLoadPoint = new CurvePoint2D(loadsOnMotor.ElectricalBrakingRamp.LoadSpeed, loadsOnMotor.ElectricalBrakingRamp.BrakingLoad);
            }

            // perform simple checks
            var simpleChecksStatus = SimpleChecks.PerformSimpleLoadChecks(
                                            adjustedData.MaxTorque,
                                            adjustedData.MaxSpeedWithVpm,
                                            loadsOnMotor.ElectricalBrakingRamp.BrakingLoad,
                                            loadsOnMotor.ElectricalBrakingRamp.LoadSpeed);

            // The mechanical torque and speed statuses are reported even when the utilization step
            // is not reached.
            okBrakingRampTorqueMechanic = simpleChecksStatus.Ok_Mot_Torque_Max_Mechanic;
            okBrakingRampSpeedMax = simpleChecksStatus.Ok_Mot_Speed_Max;

            // Check if some tests can be performed
            if (!suitabilityApp.IsFilterFulfilled_Suitability(simpleChecksStatus.SumState, SuitabilityFilterApplicationMode.Normal))
            {
                // Simple checks rejected. Utilization is marked Warning and has no value.
                brakingRampCheckStatus = new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(
                    peakBrakingLoadPoint,
                    okBrakingRampTorqueMechanic,
                    okBrakingRampSpeedMax,
                    ValidationResult.Warning,
                    null);
                return false;
            }

            // sufficient maximum torque
            okBrakingRampUtilization = ValidationResult.Warning;
            // Utilization starts as Warning with no value. It changes only when the calculator
            // returns a maximum and a valid segment index.
            utilizationBrakingRampUtilization = null;
            // The ramp becomes a single segment at the load speed and braking torque, so that the
            // generic utilization calculator can be reused.
            var allSegments = new List<ISegment>()
                              {
                                new Segment()
                                {
                                  RotationalSpeed = loadsOnMotor.ElectricalBrakingRamp.LoadSpeed,
                                  Torque = loadsOnMotor.ElectricalBrakingRamp.BrakingLoad,
                                },
                              };

            // Maximum utilization of the segments against the adjusted maximum curve. With one
            // segment, that is the utilization of the braking point.
            var utilizationBrakingRampResult = new UtilizationCalculator().CalculateMaxUtilization(adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, allSegments);
            var maxUtilization = utilizationBrakingRampResult.MaxUtilization;
            // Index -1 means no segment was evaluated, and the status then stays Warning.
            if (maxUtilization != null && utilizationBrakingRampResult.IndexOfSegmentWithMaxUtilization > -1)
            {
                okBrakingRampUtilization = DetermineValidationResult.Determine((double)maxUtilization, 100);
            }

            // The utilization value is kept for Ok and Warning, the same rule as for thermal
            // utilization.
            if (okBrakingRampUtilization == ValidationResult.Ok || okBrakingRampUtilization == ValidationResult.Warning)
            {
                utilizationBrakingRampUtilization = utilizationBrakingRampResult.MaxUtilization;
            }

            // The result object is filled before filtering, so rejected products still report the
            // braking ramp values.
            brakingRampCheckStatus = new MotorCheckResults.MotorCheckAgainstElectricalBrakingRampResult(
                              peakBrakingLoadPoint,
                              okBrakingRampTorqueMechanic,
                              okBrakingRampSpeedMax,
                              okBrakingRampUtilization,
                              utilizationBrakingRampUtilization);
            // Success depends only on the utilization status; the simple statuses were already
            // filtered above.
            return suitabilityApp.IsFilterFulfilled_Suitability(okBrakingRampUtilization, SuitabilityFilterApplicationMode.Normal);
        }
        /// <summary>
        /// Adds brake and then configuration inertia to the motor inertia, each only when present.
        /// The sum keeps the smaller number of significant digits of its two terms. Example: motor
        /// 10.5 and brake 2.25 give 12.75 with the lower digit count of the two. Adding the
        /// configuration inertia repeats the same rule on that sum.
        /// </summary>
        public static SZDouble GetMotorInertiaWithBrakeAndConfiguration(SZDouble motorInertia,
                                                                        SZDouble? brakeInertia,
                                                                        SZDouble? additionalInertia = null)
        {
            var inertia = brakeInertia != null
                                ? new SZDouble(motorInertia.Value + brakeInertia.Value.Value, Math.Min(motorInertia.SigDigits, brakeInertia.Value.SigDigits))
                                : motorInertia;
            if (additionalInertia == null)
            {
                return inertia;
            }

            var inertiaWithAdditional = new SZDouble(inertia.Value + additionalInertia.Value.Value, Math.Min(inertia.SigDigits, additionalInertia.Value.SigDigits));
            return inertiaWithAdditional;
        }

        /// <summary>
        /// Returns null when option limits are not used. It also returns null when the limit from
        /// brake and options is greater than the motor's own maximum speed, so that only a tighter
        /// limit is passed to the data adjustment. Example: motor 6000 and brake 5000 give 5000,
        /// while an option limit of 7000 gives null.
        /// </summary>
        internal SZDouble? DetermineSpeedLimitFromOptions(bool useLimitFromConfigAndBrake, SZDouble? maxSpeedBrake, SZDouble? maxSpeedOptions, SZDouble maxSpeedMotor)
        {
            if (!useLimitFromConfigAndBrake)
            {
                return null;
            }

            // The environmental adjustments combine the brake and option speed limits into one
            // value, or null.
            var maxSpeedResult = MotorEnvironmentalAdjustments.DetermineMaxSpeedFromOptions(maxSpeedBrake, maxSpeedOptions);
            if (maxSpeedResult != null && Compare.Double.IsGreater(maxSpeedResult.Value, maxSpeedMotor))
            {
                return null;
            }

            return maxSpeedResult;
        }

        /// <summary>
        /// All three frequencies follow the same null rules: no product data or no loads give null.
        /// </summary>
        internal OutputFrequencies CalculateRequiredFrequencies(AllLoadsAtStage loads, MotorProductData motorProductData)
        {
            return new OutputFrequencies()
            {
                MaxRequiredFrequency = CalculateMaxRequiredOutputFrequency(loads, motorProductData),
                MinRequiredFrequency = CalculateMinRequiredOutputFrequency(loads, motorProductData),
                MinConstantFrequency = CalculateMinConstantOutputFrequency(loads, motorProductData),
            };
        }

        /// <summary>
        /// Required maximum converter output frequency. Two candidates are converted with the
        /// rotary frequency formula, using motor technology, rated frequency, pole count and rated
        /// speed. One candidate comes from the braking-ramp speed; the other comes from the peak
        /// cycle speed or, without a cycle, the peak load-characteristics speed.
        /// SZMath.GetAvailableMax combines them.
        /// </summary>
        public static double? CalculateMaxRequiredOutputFrequency(AllLoadsAtStage loadsOnMotor,
            MotorProductData motorProductData)
        {
            if (motorProductData == null)
            {
                return null;
            }

            if (loadsOnMotor == null)
            {
                return null;
            }

            // Load cycles with segments are only loads with thermal meaning and can be used for requested speed as well

            double? requestedSpeed1 = null;
            // The first candidate exists only when there is an electrical braking ramp.
            if (loadsOnMotor != null && loadsOnMotor.ElectricalBrakingRamp != null)
            {
                requestedSpeed1 = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                loadsOnMotor.ElectricalBrakingRamp.LoadSpeed,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }

            double? requestedSpeed2 = null;
            // Cycle maxima take precedence over load characteristics when both are present.
            if (loadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues != null)
            {
                // only use this value for the dimensioning of the product with the requirement for the peak speed
                requestedSpeed2 = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }
            else if (loadsOnMotor?.LoadCharacteristics != null)
            {
                // both load cycles and load characteristics are at one stage, therefore this is the correct value
                requestedSpeed2 = FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                loadsOnMotor.LoadCharacteristics.AbsMaxWorkSpeedPoint.X,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }

            // Each candidate may be null, and both are handed to SZMath.GetAvailableMax as they
            // are.
            var result = SZMath.GetAvailableMax(requestedSpeed1, requestedSpeed2);

            return result;
        }

        /// <summary>
        /// Required minimum output frequency from the cycle's minimum work speed, or from the load
        /// characteristics' minimum speed point when there is no cycle. It is null when neither
        /// exists.
        /// </summary>
        internal double? CalculateMinRequiredOutputFrequency(AllLoadsAtStage loadsOnMotor,
            MotorProductData motorProductData)
        {
            if (motorProductData == null)
            {
                return null;
            }

            if (loadsOnMotor == null)
            {
                return null;
            }

            // Load cycles with segments are only loads with thermal meaning and can be used for requested speed as well
            if (loadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues != null)
            {
                return FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.MinimumWorkSpeed,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }
            else if (loadsOnMotor?.LoadCharacteristics != null)
            {
                // both load cycles and load characteristics are at one stage, therefor this is the correct value
                return FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                loadsOnMotor.LoadCharacteristics.AbsMinWorkSpeedPoint.X,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }

            return null;
        }

        /// <summary>
        /// Minimum frequency for constant-speed operation, taken from the loads' minimum constant
        /// work speed. It is null when the loads report no such speed.
        /// </summary>
        internal double? CalculateMinConstantOutputFrequency(AllLoadsAtStage loadsOnMotor,
            MotorProductData motorProductData)
        {
            if (motorProductData == null)
            {
                return null;
            }

            if (loadsOnMotor == null)
            {
                return null;
            }

            // Unlike the other two frequencies, the speed is not taken from the cycle or the
            // characteristics directly but from the load object's own helper.
            var constSpeed = loadsOnMotor.GetMinConstantWorkSpeed();
            if (constSpeed != null)
            {
                return FrequencyCalculator.CalculateRequiredOutputFrequencyRotary(
                                                                motorProductData.BasicData.MotorTechnology,
                                                                constSpeed.Value,
                                                                motorProductData.OperationalData.RatedFrequency,
                                                                motorProductData.BasicData.NumberOfPoles,
                                                                motorProductData.OperationalData.RatedSpeed);
            }

            return null;
        }
    }
}
