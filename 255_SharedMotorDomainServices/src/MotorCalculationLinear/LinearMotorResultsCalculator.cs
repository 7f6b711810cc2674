/*
 * Evaluates one linear motor against a drive application and gathers every status, load result and
 * required converter frequency into one output object. CalculateMotorResults first adapts the
 * motor data to the environment and builds the loads, using the primary mass derived from the
 * secondary track layout. It then runs the systemic checks in a fixed order: portfolio, selected
 * converter series, dimensioning specs, mains voltage, ambient conditions and constraints. Only if
 * all of them pass the suitability filter does it check the loads, on either the load-cycle or the
 * load-characteristics path, and then the electrical braking ramp. Each stage stops at its first
 * failing filter and returns the statuses gathered so far, and the required output frequencies are
 * computed only after a full pass.
 */
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LinearMotorCheckResults;
using Shared.Motor.DomainModel.SortandReduceSegments;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MaxLoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.SortAndReduceSegments;
using Shared.Motor.DomainServices.UtilizationCalculation;
using Shared.Motor.DomainServices.ThermalModel;
using Shared.Motor.DomainServices.ThermalUtilization;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel.ProductDataLinear;

namespace Shared.Motor.DomainServices.MotorCalculationLinear;

/// <summary>
/// Stateless apart from the two injected services, so one instance can evaluate many motors one
/// after another.
/// </summary>
public class LinearMotorResultsCalculator : ILinearMotorResultsCalculator
{
    /// <summary>
    /// Turns catalogue motor data and curves into values derated for the configured voltage,
    /// dimensioning specs and cover type; used once per evaluation in PrepareDataAndLoads.
    /// </summary>
    private ILinearMotorEnvironmentalAdjustments MotorEnvironmentalAdjustments { get; }
    /// <summary>
    /// Builds the time curves that are attached to the result when the load is given as a load
    /// cycle with segments.
    /// </summary>
    private ITimeCurveBuilder TimeCurveBuilder { get; }

    public LinearMotorResultsCalculator(ILinearMotorEnvironmentalAdjustments motorEnvironmentalAdjustments,
        ITimeCurveBuilder timeCurveBuilder)
    {
        MotorEnvironmentalAdjustments = motorEnvironmentalAdjustments;
        TimeCurveBuilder = timeCurveBuilder;
    }

    /// <summary>
    /// Entry point that returns an output object in every case, including null input. The output's
    /// status fields show which stage stopped the evaluation.
    /// </summary>
    public CalculateLinearMotorOutput CalculateMotorResults(CalculateLinearMotorInput input)
    {
        // Default result returned if evaluation stops before the load checks: braking and
        // load-cycle statuses both Error, with no dimensioning results, envelope curve or time
        // curves.
        var loadChecksResults = new LinearMotorCheckAgainstLoadsResult
            (new LinearMotorElectricalBrakingChecksResult(ValidationResult.Error), new LinearMotorCheckAgainstLoadCycleResult(null, new MotorDimensioningStatusLoadMotor(ValidationResult.Error), null, null));

        // Stays empty, so all three frequencies are null, unless every check passes.
        var requiredFrequencies = new OutputFrequencies();

        // These Error values reach the output only on the null-input path. Once
        // CheckSystemicRequirements runs, its out parameters replace all six, so checks it never
        // reaches carry the parameterless-constructed statuses instead of Error.
        var statusPortfolioSettings = new MotorDimensioningStatusPortfolioSettings(ValidationResult.Error);
        var statusSelectedFc = ValidationResult.Error;
        var statusDimSpecs = new LinearMotorStatusDimSpecs(ValidationResult.Error);
        var statusMains = new MotorDimensioningStatusMains(ValidationResult.Error);
        var statusEnv = new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Error);
        var statusConstraints = new MotorDimensioningStatusConstraints(ValidationResult.Error);

        // Nothing can be computed without input; CreateLinearMotorOutput copes with the null and
        // reports the operating-data status as Unknown.
        if (input == null)
            return CreateLinearMotorOutput(null, statusEnv, statusMains, statusConstraints, statusPortfolioSettings, statusDimSpecs, statusSelectedFc, loadChecksResults, null, null, requiredFrequencies, false);

        // The adjusted motor data and the loads are prepared before any check because
        // CheckDimSpecs needs the load distance and the load checks need both.
        var (motorDataAdjusted, loadsOnMotor, loadsOnMotorOutput) = PrepareDataAndLoads(input);

        // On failure, loadChecksResults is still the Error default from above and
        // motorDataAdjusted is not passed on, so the output carries no adjusted data.
        if (!CheckSystemicRequirements(input, loadsOnMotor, out statusPortfolioSettings, out statusSelectedFc, out statusDimSpecs,
                out statusMains, out statusEnv, out statusConstraints))
            return CreateLinearMotorOutput(input, statusEnv, statusMains, statusConstraints, 
                statusPortfolioSettings, statusDimSpecs, statusSelectedFc, loadChecksResults, 
                loadsOnMotor, null, requiredFrequencies, false);
        
        // dropProduct comes back true only when the thermal-utilization filter rejects the motor;
        // other load failures leave it false.
        if (!CheckLoadRequirements(input, loadsOnMotor, loadsOnMotorOutput, motorDataAdjusted, out loadChecksResults, out var dropProduct))
            return CreateLinearMotorOutput(input, statusEnv, statusMains, statusConstraints, statusPortfolioSettings, statusDimSpecs, 
                statusSelectedFc, loadChecksResults, loadsOnMotor, motorDataAdjusted, requiredFrequencies, dropProduct);
        
        // Frequencies are derived from the secondary's pole pitch and the load speeds; reached
        // only when both check stages succeed.
        requiredFrequencies = CalculateRequiredFrequencies(loadsOnMotor, input.MotorPrimaryAndSecondaryData.SecondaryStandard);
        return CreateLinearMotorOutput(input, statusEnv, statusMains, statusConstraints, statusPortfolioSettings, statusDimSpecs, 
            statusSelectedFc, loadChecksResults, loadsOnMotor, motorDataAdjusted, requiredFrequencies, dropProduct);
    }

    internal (LinearMotorDataAdjusted motorDataAdjusted, AllLoadsAtStage loadsOnMotor, AllLoadsAtStage loadsOnMotorOutput) PrepareDataAndLoads(CalculateLinearMotorInput input)
    {
        // The primary data is wrapped with the plain curve content for adjustment, while the plain
        // and the STF curve sets are also passed separately; a missing config-consequences object
        // passes a null cover type.
        var motorDataAdjusted = MotorEnvironmentalAdjustments.DetermineAdjustedMotorData(
            LinearMotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments
                (input.MotorPrimaryAndSecondaryData.Primary, input.MotorCurveDataContent),
            input.MotorCurveDataContent, input.MotorCurveDataContentWithStf, input.MotorOrDriveSystemVoltageData, input.MotorDimSpecs, 
            input.MotorConfigConsequences?.CoverType);

        // The primary mass enters the load calculation, so the secondary track layout must be
        // resolved before loads are requested.
        var masses = CalculateMasses(input.MotorDimSpecs, input.MotorPrimaryAndSecondaryData);

        // Loads on the motor are built from the moving primary mass, the derated attraction force
        // and the rated force with its velocity.
        var loadsOnMotor =
            input.LoadDataProvider.GetLoadData(masses.MassPrimary,motorDataAdjusted.AttractionForceDerated, input.MotorPrimaryAndSecondaryData.Primary.OpData.F_Rated, input.MotorPrimaryAndSecondaryData.Primary.OpData.V_at_FRated);
        // A second load set is requested with zeros in every position where the call above passes
        // mass, attraction force, rated force and velocity; it is passed along as the load-output
        // side for the time curves.
        var loadsOnMotorOutput = input.LoadDataProvider.GetLoadData(0, 0, 0, 0);

        return (motorDataAdjusted, loadsOnMotor, loadsOnMotorOutput);
    }

    /// <summary>
    /// Assembles the final output from whatever has been computed so far; input and
    /// motorDataAdjusted may be null and the frequency object may be empty.
    /// </summary>
    private static CalculateLinearMotorOutput CreateLinearMotorOutput(CalculateLinearMotorInput input, MotorOrGearboxDimensioningStatusEnvironment statusEnvironment,
        MotorDimensioningStatusMains statusMains, MotorDimensioningStatusConstraints statusConstraints,
        MotorDimensioningStatusPortfolioSettings statusPortfolioSettings, LinearMotorStatusDimSpecs statusDimSpecs,
        ValidationResult statusSelectedFc, LinearMotorCheckAgainstLoadsResult loadChecksResults,
        AllLoadsAtStage loadsOnMotor, LinearMotorDataAdjusted motorDataAdjusted, OutputFrequencies requiredFrequencies, bool dropProduct)
    {
        // The load-motor status is taken from the load-cycle part of the check results, so every
        // caller must pass a loadChecksResults whose MotorCheckAgainstLoadCycleResult is not null.
        // One status slot is fixed to Ok, and the operating-data slot is Ok only when the
        // primary's OpData exists, otherwise Unknown.
        var dimStatus = new LinearMotorDimensioningStatus(statusEnvironment, statusMains, statusConstraints,
            loadChecksResults.MotorCheckAgainstLoadCycleResult.MotorDimensioningStatusLoadMotor, statusPortfolioSettings, statusDimSpecs,
            ValidationResult.Ok,
            input?.MotorPrimaryAndSecondaryData?.Primary?.OpData is not null ? ValidationResult.Ok : ValidationResult.Unknown, statusSelectedFc);

        // Dimensioning results, envelope curve and time curves stay null unless the load-cycle
        // checks produced them.
        return new CalculateLinearMotorOutput(loadChecksResults.MotorCheckAgainstLoadCycleResult.MotorDimensioningResults, dimStatus, loadChecksResults.MotorCheckAgainstElectricalBrakingRampResult,
            motorDataAdjusted, loadsOnMotor, loadChecksResults.MotorCheckAgainstLoadCycleResult.LoadEnvelopeCurve, requiredFrequencies.MaxRequiredFrequency,
            requiredFrequencies.MinRequiredFrequency, requiredFrequencies.MinConstantFrequency, dropProduct, loadChecksResults.MotorCheckAgainstLoadCycleResult.MotorTimeCurves);
    }

    /// <summary>
    /// Runs the six systemic checks in order and returns false at the first one whose status fails
    /// the suitability filter; later checks are then skipped.
    /// </summary>
    internal bool CheckSystemicRequirements(CalculateLinearMotorInput input, AllLoadsAtStage loadsAtStage,
        out MotorDimensioningStatusPortfolioSettings statusPortfolioSettings, out ValidationResult statusSelectedFc,
        out LinearMotorStatusDimSpecs statusDimSpecs, out MotorDimensioningStatusMains statusMains,
        out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment, out MotorDimensioningStatusConstraints statusConstraints)
    {
        // Every out parameter must be assigned before the first early return, so each starts with
        // a default; for a check that is never reached the caller receives this default.
        statusPortfolioSettings = new MotorDimensioningStatusPortfolioSettings();
        statusSelectedFc = ValidationResult.Error;
        statusDimSpecs = new LinearMotorStatusDimSpecs();
        statusMains = new MotorDimensioningStatusMains();
        statusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment();
        statusConstraints = new MotorDimensioningStatusConstraints();

        // Order matters only for which statuses get filled: a failing portfolio check leaves the
        // other five at their defaults.
        if (!CheckPortfolio(input, out statusPortfolioSettings))
            return false;

        if (!CheckSelectedFcSeriesId(input, out statusSelectedFc))
            return false;

        if (!CheckDimSpecs(input, loadsAtStage, out statusDimSpecs))
            return false;

        if (!CheckVoltageRequirements(input, out statusMains))
            return false;

        if (!CheckEnvironment(input, out statusEnvironment))
            return false;

        if (!CheckConstraints(input, out statusConstraints))
            return false;

        return true;
    }

    /// <summary>
    /// The portfolio check is optional: without a checker the status is Irrelevant, and the filter
    /// decides from its SumState.
    /// </summary>
    internal static bool CheckPortfolio(CalculateLinearMotorInput input, out MotorDimensioningStatusPortfolioSettings statusPortfolioSettings)
    {
        statusPortfolioSettings = input.PortfolioSelectionChecker?.CheckMotorAgainstAllPortfolioSettings(input.MotorPrimaryAndSecondaryData.Primary, input.MotorPortfolioSettings) ??
                                  new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant);
        // The filter runs in Normal mode here, as in every suitability check in this class.
        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusPortfolioSettings.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    internal static bool CheckSelectedFcSeriesId(CalculateLinearMotorInput input, out ValidationResult statusSelectedFc)
    {
        // A missing series id for the combination becomes -1 before it is compared with the
        // relevant converter series.
        var selectedFcSeriesId = input.ConverterDataProvider.GetConverterSeriesIdForCombination() ?? -1;
        var portfolio = input.ConverterDataProvider.GetRelevantConverterSeriesInfos();
        // The portfolio comparison is shared with the rotary motor calculator; only the resulting
        // status is filtered here.
        statusSelectedFc = MotorResultsCalculator.CheckSelectedFcInPortfolio(selectedFcSeriesId, portfolio);
        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusSelectedFc, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    internal static bool CheckDimSpecs(CalculateLinearMotorInput input, AllLoadsAtStage loadsAtStage,
        out LinearMotorStatusDimSpecs statusDimSpecs)
    {
        // The load distance is read with null-conditional access, so missing loads or a missing
        // load cycle pass null; without a dim-spec checker the status is Irrelevant.
        statusDimSpecs = input.MotorDimSpecChecks?.CheckMotorAgainstDimSpecs(input.MotorPrimaryAndSecondaryData.Primary, input.MotorDimSpecs, loadsAtStage?.LoadCycleAtStage?.Distance) ?? new LinearMotorStatusDimSpecs(ValidationResult.Irrelevant);

        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusDimSpecs.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    internal static bool CheckVoltageRequirements(CalculateLinearMotorInput input, out MotorDimensioningStatusMains statusMains)
    {
        // The primary's voltage range and maximum DC-link voltage are converted to SZDouble before
        // they are compared with the configured mains or drive-system voltage.
        statusMains = MotorValidationChecks.CheckMotorOrDriveSystemVoltageRequirements(input.MotorOrDriveSystemVoltageData,
            (SZDouble)(input.MotorPrimaryAndSecondaryData.Primary.OpData.VoltageMin), (SZDouble)(input.MotorPrimaryAndSecondaryData.Primary.OpData.VoltageMax),
            (SZDouble)(input.MotorPrimaryAndSecondaryData.Primary.OpData.MaxDcLinkVoltage));
        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusMains.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    internal static bool CheckEnvironment(CalculateLinearMotorInput input, out MotorOrGearboxDimensioningStatusEnvironment statusEnvironment)
    {
        // Ambient conditions from the portfolio settings are compared with the primary's maximum
        // altitude and temperature, which are passed as nullable values.
        statusEnvironment = MotorValidationChecks.CheckAmbientConditions(input.MotorPortfolioSettings.AmbientConditions,
            (SZDouble?)(input.MotorPrimaryAndSecondaryData.Primary.BasicData.AltitudeMax), (SZDouble?)(input.MotorPrimaryAndSecondaryData.Primary.BasicData.TemperatureMax));
        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusEnvironment.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }
    internal static bool CheckConstraints(CalculateLinearMotorInput input, out MotorDimensioningStatusConstraints statusConstraints)
    {
        // Series id, rated power and frame size of the selected converter are fetched separately
        // and handed to the shared constraint check together with the allowed combinations.
        var seriesId = input.ConverterDataProvider.GetConverterSeriesIdForCombination();
        var ratedPower = input.ConverterDataProvider.GetRatedPowerOfSelectedConverter();
        var converterFrameSize = input.ConverterDataProvider.GetFrameSizeOfSelectedConverter();

        // The series id is passed as returned, without the -1 substitution used in
        // CheckSelectedFcSeriesId.
        statusConstraints = MotorValidationChecks.CheckConstraints(input.MotorPrimaryAndSecondaryData.Primary, seriesId, ratedPower,
            converterFrameSize, input.CombinationsAllowed, input.ConfigCombinationConstraints, input.CheckMotorConverterCombination);
        if (!input.FilterApplication.IsFilterFulfilled_Suitability(statusConstraints.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    /// <summary>
    /// Checks the loads in three gates: simple speed/force limits, the full load results including
    /// the braking ramp, and finally the thermal-utilization filter. The out result always holds a
    /// non-null load-cycle part.
    /// </summary>
    internal bool CheckLoadRequirements(CalculateLinearMotorInput input, AllLoadsAtStage loadsOnMotor, AllLoadsAtStage loadsOnLoad,
        LinearMotorDataAdjusted adjustedMotorData, out LinearMotorCheckAgainstLoadsResult loadCheckResults, out bool dropProduct)
    {
        // Default when there is no load to check: the load-motor status is Irrelevant and there
        // are no braking results.
        loadCheckResults = new LinearMotorCheckAgainstLoadsResult(null, new LinearMotorCheckAgainstLoadCycleResult(null, new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant), null, null));
        dropProduct = false;
        // Missing loads count as a pass, so the motor is not rejected and the frequency
        // calculation later returns nulls.
        if (loadsOnMotor is null)
            return true;

        // On failure only the load-motor status is filled; dimensioning results, envelope curve
        // and time curves stay null.
        if (!CheckSimpleLoadRequirements(loadsOnMotor, input.MotorPrimaryAndSecondaryData.Primary, input.FilterApplication, out var dimStatus))
        {
            loadCheckResults = new LinearMotorCheckAgainstLoadsResult(null,
                new LinearMotorCheckAgainstLoadCycleResult(null, dimStatus, null, null));
            return false;
        }
      
        // This call overwrites loadCheckResults whether it succeeds or fails, so a failure still
        // returns the partial results it built.
        if (!CalculateMotorResultsForLoads(loadsOnMotor, loadsOnLoad, input.MotorPrimaryAndSecondaryData.Primary, adjustedMotorData, input.MotorDimSpecs, input.FilterApplication,
                out loadCheckResults))
            return false;
      
        // The thermal-utilization filter applies only when a utilization value exists;
        // GetThermalCheckResults leaves it null for Error statuses and for missing utilization.
        if (loadCheckResults.MotorCheckAgainstLoadCycleResult?.MotorDimensioningResults?.ThermalUtilization != null)
        {
            if (!input.FilterApplication.IsFilterFulfilled_ThermalUtilization(loadCheckResults.MotorCheckAgainstLoadCycleResult
                    .MotorDimensioningResults.ThermalUtilization.Value))
            {
                // This is the only path that asks the caller to drop the product; the load results
                // are still returned with it.
                dropProduct = true;
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Chooses the absolute maximum speed and force of the load. A load cycle with segments wins
    /// over load characteristics, and if neither exists both values stay null when passed to the
    /// shared check.
    /// </summary>
    private bool CheckSimpleLoadRequirements(AllLoadsAtStage rawLoad, LinearMotorProductData motorProductData,
        IFilterApplication suitabilityFilter, out MotorDimensioningStatusLoadMotor dimStatus)
    {
        double? speedOfLoad = null;
        double? torqueOfLoad = null;
        if (rawLoad.HasLoadCycleWithSegments())
        {
            // The load cycle's absolute maximum work-speed point and maximum work-load point can
            // be different points of the cycle.
            speedOfLoad = rawLoad.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed;
            torqueOfLoad = rawLoad.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
        }
        else if (rawLoad.LoadCharacteristics is not null)
        {
            speedOfLoad = rawLoad.LoadCharacteristics.AbsMaxWorkSpeedPoint.X;
            torqueOfLoad = rawLoad.LoadCharacteristics.AbsMaxWorkLoadPoint.Y;
        }

        // Only the motor's catalogue maximum velocity and maximum force are used, not the
        // environmentally adjusted ones.
        dimStatus = MotorValidationChecks.CheckSimpleLoadRequirements(speedOfLoad, torqueOfLoad,
            (SZDouble)(motorProductData.OpData.V_Max), (SZDouble?)(motorProductData.OpData.F_Max));

        if (!suitabilityFilter.IsFilterFulfilled_Suitability(dimStatus.SumState, SuitabilityFilterApplicationMode.Normal))
            return false;

        return true;
    }

    /// <summary>
    /// Runs the load-cycle or load-characteristics calculation and, if it passes, the braking-ramp
    /// check. With neither form of load, the Irrelevant default below is kept and the method
    /// continues to the braking ramp.
    /// </summary>
    private bool CalculateMotorResultsForLoads(AllLoadsAtStage loadsOnMotor, AllLoadsAtStage loadsOnMotorOutput, LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData,
        LinearMotorDimSpecs motorDimSpecs, IFilterApplication suitabilityFilter, out LinearMotorCheckAgainstLoadsResult loadChecksResultsAndStatus)
    {
        var loadResultsAndStatus = new LinearMotorResultsAndStatusLoad(new LinearMotorDimensioningResults(), new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant));
       
        List<CurvePoint2D> loadEnvelopeCurve = null;
        MotorTimeCurves motorTimeCurves = null;
        var calculationResultsLoad = true;

        // Only the load-cycle path produces an envelope curve and time curves; for load
        // characteristics both stay null.
        if (loadsOnMotor.HasLoadCycleWithSegments())
        {
            calculationResultsLoad = CalculateMotorResultsForLoadCycle(loadsOnMotor,  motorProductData,
                adjustedData, motorDimSpecs, suitabilityFilter, out loadResultsAndStatus);
            // The envelope and the time curves are built even if the load-cycle calculation
            // failed, so they appear in the output for diagnosis.
            loadEnvelopeCurve = LoadCurveBuilder.GetEnvelopeCurve(loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues);
            // The motor-side and zero-parameter load-output cycles are combined, with the flag set
            // to true.
            motorTimeCurves = TimeCurveBuilder.GetTimeCurveInfos(loadsOnMotor.LoadCycleAtStage, loadsOnMotorOutput.LoadCycleAtStage, true);
        }
        else if (loadsOnMotor.LoadCharacteristics is not null)
            calculationResultsLoad = CalculateMotorResultsForLoadCharacteristics(loadsOnMotor,motorProductData, 
                adjustedData, suitabilityFilter, out loadResultsAndStatus);

        var loadCheckResultsAndStatus = new LinearMotorCheckAgainstLoadCycleResult(
            loadResultsAndStatus.DimensioningResults,
            loadResultsAndStatus.DimensioningStatusLoad, loadEnvelopeCurve, motorTimeCurves);
        // A failed load calculation skips the braking-ramp check and leaves its result null.
        if (!calculationResultsLoad)
        {
            loadChecksResultsAndStatus = new LinearMotorCheckAgainstLoadsResult(null, loadCheckResultsAndStatus);
            return false;
        }

        // calculationResultsLoad is reused to hold the braking-ramp outcome.
        calculationResultsLoad =
            CalculateMotorResultsForBrakingRamp(loadsOnMotor, motorProductData, adjustedData, suitabilityFilter, out var brakingChecksResult);
        // The braking result is attached before the outcome is tested, so it is present even when
        // the ramp fails.
        loadChecksResultsAndStatus = new LinearMotorCheckAgainstLoadsResult(brakingChecksResult, loadCheckResultsAndStatus);
        if (!calculationResultsLoad)
            return false;

        return true;
    }
    /// <summary>
    /// Load-cycle path with three filter gates: simple limits, thermal utilization and utilization
    /// of the maximum possible force. Each exit builds results from whatever has been computed so
    /// far and fills the missing stages with Error placeholders.
    /// </summary>
    private bool CalculateMotorResultsForLoadCycle(AllLoadsAtStage loadsOnMotor, LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData,
        LinearMotorDimSpecs motorDimSpecs, IFilterApplication suitabilityFilter, out LinearMotorResultsAndStatusLoad loadResultsAndStatus)
    {
        // Compares the cycle's absolute maximum force and speed with the adjusted maximum force
        // and velocity; MaxForceAdjusted.Value assumes the adjusted force has a value.
        var simpleChecksStatus = SimpleChecks.PerformSimpleLoadChecks((SZDouble?)(adjustedData.MaxForceAdjusted.Value), (SZDouble)(adjustedData.MaxVelocityAdjusted),
            loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad,
            loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed);
        // On this path the static thermal-force check is not performed: its status stays
        // Irrelevant and the low-speed force stays null, so the sum state below depends only on
        // the simple checks.
        var thermalStaticForceStatus = ValidationResult.Irrelevant;
        double? maxStaticLoadForceAtLowSpeed = null;


        // Combining both statuses into one sum state keeps this gate the same shape as on the
        // load-characteristics path.
        var sumState = SumStateCalculator.GetSumState(new List<ValidationResult>{simpleChecksStatus.SumState,
            thermalStaticForceStatus
        });

        if (!suitabilityFilter.IsFilterFulfilled_Suitability(sumState, SuitabilityFilterApplicationMode.Normal))
        {
            // Placeholders: the thermal and max-force results carry Error statuses and a
            // Utilization with null value and index -1, so the output shows these stages as not
            // passed.
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, new ThermalCheckResults(null, null, null, ValidationResult.Error),
                new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1), null, ValidationResult.Error), simpleChecksStatus,
                thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);
            return false;
        }

        // The thermal calculator measures the load against the adjusted continuous (S1) force
        // curve.
        var thermalLoadCalculator = new ThermalLoadCalculator(new ThermalUtilizationCalculator(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor));
        // Thermal load uses the cycle segments, the cycle's time step and the primary's thermal
        // time constant, its factor and the thermal velocity parameter from the operating data.
        var loadPointAndUtilization = thermalLoadCalculator.CalculateThermalLoadPointAndUtilization(loadsOnMotor.LoadCycleAtStage.LoadSegments,
            loadsOnMotor.LoadCycleAtStage.DeltaT, motorProductData.OpData.ThermalTimeConstant, motorProductData.OpData.ThermalTimeConstantFactor,
             motorProductData.OpData.V_0_Thermal);

        var thermalCheckResults = GetThermalCheckResults(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor, loadPointAndUtilization);

        // The filter reads the thermal status produced by GetThermalCheckResults, not the raw
        // utilization number.
        if (!suitabilityFilter.IsFilterFulfilled_Suitability(thermalCheckResults.OkThermalUtilization, SuitabilityFilterApplicationMode.Normal))
        {
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults,
                new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null, -1),null, ValidationResult.Error), simpleChecksStatus,
                thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);
            return false;
        }

        // The utilization of the maximum possible force is computed only from the reduced load
        // points for maximum values, measured against the adjusted maximum-force curve.
        var forceAndUtilization = MaxLoadCalculator.CalculateUtilizationOfMaxPossibleLoad(
            adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
            loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues);
                
       
        var maxPossibleForceCheckResults = GetMaxPossibleForceCheckResults(loadsOnMotor, adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, forceAndUtilization);

        // The max-force utilization status is tested last; even on failure the full thermal and
        // max-force results are returned.
        if (!suitabilityFilter.IsFilterFulfilled_Suitability(maxPossibleForceCheckResults.OkTorqueMaxUtilization, 
                SuitabilityFilterApplicationMode.Normal))
        {
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults,
                maxPossibleForceCheckResults, simpleChecksStatus, thermalStaticForceStatus,
                maxStaticLoadForceAtLowSpeed);
            return false;
        }

        // All three gates passed, so the full results are built with the same inputs as the last
        // failure branch.
        loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults, maxPossibleForceCheckResults, simpleChecksStatus,
            thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);

        return true;
    }

    /// <summary>
    /// Load-characteristics path with the same three gates as the load-cycle path, but it also
    /// performs the static thermal-force check and feeds base-load and overload curve points
    /// instead of segments.
    /// </summary>
    private bool CalculateMotorResultsForLoadCharacteristics(AllLoadsAtStage loadsOnMotor, LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData,
        IFilterApplication suitabilityFilter, out LinearMotorResultsAndStatusLoad loadResultsAndStatus)
    {
        // Placeholder so the out parameter is assigned; every return below replaces it.
        loadResultsAndStatus = new LinearMotorResultsAndStatusLoad(null, null);

        // Force is taken as Y of the maximum work-load point and speed as X of the maximum
        // work-speed point.
        var simpleChecksStatus = SimpleChecks.PerformSimpleLoadChecks((SZDouble?)(adjustedData.MaxForceAdjusted.Value),
            (SZDouble)(adjustedData.MaxVelocityAdjusted), loadsOnMotor.LoadCharacteristics.AbsMaxWorkLoadPoint.Y,
            loadsOnMotor.LoadCharacteristics.AbsMaxWorkSpeedPoint.X);

        // Unlike the load-cycle path, this check runs here and can fail the first gate through its
        // status; its low-speed force is reported in the dimensioning results.
        var (thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed) = SimpleChecks.PerformThermalStaticForceCheck(loadsOnMotor, motorProductData, adjustedData);

        var sumState = SumStateCalculator.GetSumState(new List<ValidationResult>{simpleChecksStatus.SumState,
            thermalStaticForceStatus
        });

        if (!suitabilityFilter.IsFilterFulfilled_Suitability(sumState, SuitabilityFilterApplicationMode.Normal))
        {
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, new ThermalCheckResults(null, null, null, ValidationResult.Error),
                new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null,-1), null, ValidationResult.Error), simpleChecksStatus,
                thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);
            return false;
        }

        var thermalLoadCalculator =
            new ThermalLoadCalculator(
                new ThermalUtilizationCalculator(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor));
        // Thermal load is computed from the relevant base-load curve points plus any additional
        // base-load points; overload points play no part in the thermal result.
        var loadPointAndUtilization = thermalLoadCalculator.CalculateThermalLoadPointAndUtilization(
            loadsOnMotor.LoadCharacteristics.RelevantBaseloadCurvePoints, loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints);

        var thermalCheckResults = GetThermalCheckResults(adjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor, loadPointAndUtilization);

        if (!suitabilityFilter.IsFilterFulfilled_Suitability(thermalCheckResults.OkThermalUtilization,
                SuitabilityFilterApplicationMode.Normal))
        {
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults, 
                new MaxPossibleWorkLoadCheckResults(null, null, new Utilization(null,-1), null, ValidationResult.Error), simpleChecksStatus,
                thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);
            return false;
        }

        // The max-force utilization uses base-load and overload points, both curve and additional
        // ones, against the adjusted maximum-force curve.
        var forcesAndUtilizations = MaxLoadCalculator.CalculateUtilizationOfMaxPossibleLoad
        (adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, loadsOnMotor.LoadCharacteristics.RelevantBaseloadCurvePoints,
            loadsOnMotor.LoadCharacteristics.RelevantOverloadCurvePoints,
            loadsOnMotor.LoadCharacteristics.AdditionalBaseloadPoints, loadsOnMotor.LoadCharacteristics.AdditionalOverloadPoints);

        var maxPossibleForceCheckResults = GetMaxPossibleForceCheckResults(loadsOnMotor,
            adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, forcesAndUtilizations);

        if (!suitabilityFilter.IsFilterFulfilled_Suitability(maxPossibleForceCheckResults.OkTorqueMaxUtilization, 
                SuitabilityFilterApplicationMode.Normal))
        {
            loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults,
                maxPossibleForceCheckResults, simpleChecksStatus, thermalStaticForceStatus,
                maxStaticLoadForceAtLowSpeed);
            return false;
        }

        loadResultsAndStatus = BuildMotorResultsAndStatusLoad(loadsOnMotor, thermalCheckResults, maxPossibleForceCheckResults, simpleChecksStatus,
            thermalStaticForceStatus, maxStaticLoadForceAtLowSpeed);

        return true;
    }

    /// <summary>
    /// Builds the thermal result: the load point at average speed with effective force, the
    /// continuous-curve point at that speed, and a status derived from the utilization.
    /// </summary>
    private static ThermalCheckResults GetThermalCheckResults(ICurve2DAccessor continuousCurveAccessor,
                ThermalLoadPointAndUtilization loadPointAndUtilization)
    {
        // X is the average work speed and Y the effective work load from the thermal calculation.
        var loadPointAtAvWorkSpeed = new CurvePoint2D(loadPointAndUtilization.AverageWorkSpeed, loadPointAndUtilization.EffectiveWorkLoad);
        var maxForceStandard = continuousCurveAccessor.TryGetYFromX(loadPointAtAvWorkSpeed.X, loadPointAtAvWorkSpeed.X, out var y);
        // If the continuous curve has no value at that speed, the curve point stays null.
        var curvePointCont = maxForceStandard ? new CurvePoint2D(loadPointAtAvWorkSpeed.X, y) : null;

        double? thermalUtilization = null;
        ValidationResult thermalUtilizationValidationResult;
        // A null utilization is reported as Unknown with no utilization value.
        if (loadPointAndUtilization.Utilization != null)
        {
            // The utilization is judged against a limit of 100, so it is read as a percentage.
            thermalUtilizationValidationResult = DetermineValidationResult.Determine((double)loadPointAndUtilization.Utilization, 100);
            // The value is kept only for Ok, Unknown or Warning; for any other status the number
            // is dropped and only the status remains. This null then lets CheckLoadRequirements
            // skip its thermal filter.
            if (thermalUtilizationValidationResult is ValidationResult.Ok or ValidationResult.Unknown or ValidationResult.Warning)
                thermalUtilization = loadPointAndUtilization.Utilization;
        }
        else
            thermalUtilizationValidationResult = ValidationResult.Unknown;

        return new ThermalCheckResults(loadPointAtAvWorkSpeed, curvePointCont, thermalUtilization,
            thermalUtilizationValidationResult);
    }

    /// <summary>
    /// Builds the max-force result from the peak of the standard loads, the maximum-force curve at
    /// its speed and the utilization already computed.
    /// </summary>
    private static MaxPossibleWorkLoadCheckResults GetMaxPossibleForceCheckResults(AllLoadsAtStage loadsOnMotor,
        ICurve2DAccessor maxCurveAccessor, Utilization utilizationOfMaxPossibleForce)
    {
        // The peak load point is used unguarded below, so the loads must yield one.
        var peakLoadPoint = loadsOnMotor.GetPeakLoadPointFromStandardLoads();
        // Stays Error when no maximum utilization was computed.
        var utilizationAtMaxLoadPoint = ValidationResult.Error;
        if (utilizationOfMaxPossibleForce.MaxUtilization != null)
            utilizationAtMaxLoadPoint =
                DetermineValidationResult.Determine((double)utilizationOfMaxPossibleForce.MaxUtilization, 100);
        CurvePoint2D maxCurvePoint = null;
        double? percentForceOfMaxPossibleForce = null;
        // The curve is queried at the peak point's speed; without a value there, the curve point
        // and the percentage stay null.
        if (maxCurveAccessor.TryGetYFromX(peakLoadPoint.X, peakLoadPoint.X, out var y))
        {
            maxCurvePoint = new CurvePoint2D(peakLoadPoint.X, y);
            // Peak force as a percentage of the curve force at the same speed; for example a peak
            // of 800 N against a curve value of 1000 N gives 100.0 * 0.8 = 80.
            percentForceOfMaxPossibleForce = 100.0 * (peakLoadPoint.Y / maxCurvePoint.Y);
        }

        return new MaxPossibleWorkLoadCheckResults(peakLoadPoint, maxCurvePoint,
            utilizationOfMaxPossibleForce, percentForceOfMaxPossibleForce,
            utilizationAtMaxLoadPoint);
    }

    /// <summary>
    /// Checks the electrical braking ramp in two gates: simple limits, then utilization of the
    /// maximum-force curve by the single braking point. Returns true when there is no ramp.
    /// </summary>
    private bool CalculateMotorResultsForBrakingRamp(AllLoadsAtStage loadsOnMotor,
        LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData, IFilterApplication suitabilityFilter,
        out LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult)
    {
        // All three statuses start as Irrelevant, which is what the result holds when no ramp
        // exists.
        var ok_Mot_Torque_Max_Mechanic_BrakingRamp = ValidationResult.Irrelevant;
        var ok_Mot_Speed_Max_BrakingRamp = ValidationResult.Irrelevant;
        var ok_Mot_MaxTorque_BrakingRamp = ValidationResult.Irrelevant;

        electricalBrakingChecksResult = new LinearMotorElectricalBrakingChecksResult(ok_Mot_Torque_Max_Mechanic_BrakingRamp, ok_Mot_Speed_Max_BrakingRamp, ok_Mot_MaxTorque_BrakingRamp, null, null);
        // No ramp means nothing to check, so the Irrelevant result stands and the method reports
        // success.
        if(loadsOnMotor.ElectricalBrakingRamp is null)
            return true;

        CurvePoint2D brakingRampLoadPoint = null;
        // A load point is recorded only for a positive braking load; zero or negative loads leave
        // it null while the checks still run.
        if(loadsOnMotor.ElectricalBrakingRamp.BrakingLoad > 0)
            brakingRampLoadPoint = new CurvePoint2D(loadsOnMotor.ElectricalBrakingRamp.LoadSpeed,
                loadsOnMotor.ElectricalBrakingRamp.BrakingLoad);

        // The same simple force and speed check as for the working load, with the braking load and
        // the ramp speed.
        var simpleChecksStatusBrakingRamp = SimpleChecks.PerformSimpleLoadChecks((SZDouble?)(adjustedData.MaxForceAdjusted.Value),
            (SZDouble)(adjustedData.MaxVelocityAdjusted), loadsOnMotor.ElectricalBrakingRamp.BrakingLoad,
            loadsOnMotor.ElectricalBrakingRamp.LoadSpeed);

        ok_Mot_Torque_Max_Mechanic_BrakingRamp = simpleChecksStatusBrakingRamp.Ok_Mot_Torque_Max_Mechanic;
        ok_Mot_Speed_Max_BrakingRamp = simpleChecksStatusBrakingRamp.Ok_Mot_Speed_Max;
      
        // On failure the max-force status is set to Error since that stage was not reached; the
        // two simple statuses come from the check above.
        if (!suitabilityFilter.IsFilterFulfilled_Suitability(simpleChecksStatusBrakingRamp.SumState, SuitabilityFilterApplicationMode.Normal))
        {
            electricalBrakingChecksResult = new LinearMotorElectricalBrakingChecksResult(
                ok_Mot_Torque_Max_Mechanic_BrakingRamp,
                ok_Mot_Speed_Max_BrakingRamp, ValidationResult.Error, null, brakingRampLoadPoint);
            return false;
        }

        // From here the max-force status stays Error unless a utilization is found below.
        ok_Mot_MaxTorque_BrakingRamp = ValidationResult.Error;
        double? maxUtilizationAtBrakeRamp = null;
        // The ramp becomes one segment, with the ramp speed in RotationalSpeed and the braking
        // force in Torque, so the generic utilization calculator can handle it.
        var brakingSegment = new List<ISegment>{new Segment(){RotationalSpeed = loadsOnMotor.ElectricalBrakingRamp.LoadSpeed,
            Torque = loadsOnMotor.ElectricalBrakingRamp.BrakingLoad} };

        var utilizationCalculator = new UtilizationCalculator();
        var utilizationOfBrakingSegment = utilizationCalculator.CalculateMaxUtilization(adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, brakingSegment);

        // With a single segment, a valid result has index 0; -1 or a null utilization leaves the
        // status at Error.
        if (utilizationOfBrakingSegment.MaxUtilization != null && utilizationOfBrakingSegment.IndexOfSegmentWithMaxUtilization > -1)
        {
                ok_Mot_MaxTorque_BrakingRamp = DetermineValidationResult.Determine((double)utilizationOfBrakingSegment.MaxUtilization, 100);
        }

        // The utilization value is reported only for Ok or Unknown. Unlike the thermal result, a
        // Warning status drops it.
        if (ValidationResult.Ok == ok_Mot_MaxTorque_BrakingRamp || ValidationResult.Unknown == ok_Mot_MaxTorque_BrakingRamp)
            maxUtilizationAtBrakeRamp = utilizationOfBrakingSegment.MaxUtilization;
       
        electricalBrakingChecksResult = new LinearMotorElectricalBrakingChecksResult(ok_Mot_Torque_Max_Mechanic_BrakingRamp,
            ok_Mot_Speed_Max_BrakingRamp, ok_Mot_MaxTorque_BrakingRamp, maxUtilizationAtBrakeRamp, brakingRampLoadPoint);

        // The overall outcome is the filter verdict on the max-force status alone, since the
        // simple statuses were filtered above.
        return  suitabilityFilter.IsFilterFulfilled_Suitability(ok_Mot_MaxTorque_BrakingRamp, SuitabilityFilterApplicationMode.Normal);
    }

    /// <summary>
    /// Combines the stage results into dimensioning results and the load-motor status; called on
    /// every exit of both load paths.
    /// </summary>
    private LinearMotorResultsAndStatusLoad BuildMotorResultsAndStatusLoad(AllLoadsAtStage loadsOnMotor, 
        ThermalCheckResults thermalCheckResults, MaxPossibleWorkLoadCheckResults maxPossibleForceCheckResults,
        MotorLoadSimpleChecksStatus simpleChecksStatus, ValidationResult thermalStaticForceStatus,
        double? maxStaticLoadTorqueAtLowSpeed)
    {
        var dimensioningResults = BuildLinearMotorDimensioningResults(thermalCheckResults, maxPossibleForceCheckResults, loadsOnMotor,
            maxStaticLoadTorqueAtLowSpeed);

        // Maps thermal, mechanical maximum force, max-force utilization, maximum speed and static
        // thermal-force statuses into place; the three remaining slots are always Irrelevant for
        // this motor type.
        var dimensioningStatus = new MotorDimensioningStatusLoadMotor(thermalCheckResults.OkThermalUtilization,
            simpleChecksStatus.Ok_Mot_Torque_Max_Mechanic, maxPossibleForceCheckResults.OkTorqueMaxUtilization,
            simpleChecksStatus.Ok_Mot_Speed_Max, ValidationResult.Irrelevant, thermalStaticForceStatus,
            ValidationResult.Irrelevant, ValidationResult.Irrelevant);
        
        return new LinearMotorResultsAndStatusLoad(dimensioningResults,
            dimensioningStatus);
    }

    /// <summary>
    /// Copies the values of the thermal and max-force results into the flat dimensioning-results
    /// object and adds peak-load and speed values read from the loads.
    /// </summary>
    private LinearMotorDimensioningResults BuildLinearMotorDimensioningResults(ThermalCheckResults thermalCheckResults,
        MaxPossibleWorkLoadCheckResults maxPossibleLoadCheckResults, AllLoadsAtStage loadsAtStage,
        double? maxStaticLoadForceAtLowVelocity)
    {
        var thermalLoadPoint = thermalCheckResults.ThermalLoadPoint;
        var continuousCurvePointAtThermalLoadPoint = thermalCheckResults.ContinuousCurvePointAtThermalLoadPoint;
        var peakLoadPoint = maxPossibleLoadCheckResults.PeakLoadPoint;
        var maxCurvePointAtPeakLoadPoint = maxPossibleLoadCheckResults.MaxCurvePointAtPeakLoadPoint;
        
        var thermalUtilization = thermalCheckResults.ThermalUtilization;
        var utilizationAtPeakLoadPoint = maxPossibleLoadCheckResults.UtilizationAtPeakLoadPoint;

        var maxPossibleTorqueUtilization =
            maxPossibleLoadCheckResults.UtilizationOfMaxPossibleTorque.MaxUtilization;
        var maxPossibleTorqueWithUtilization =
            maxPossibleLoadCheckResults.UtilizationOfMaxPossibleTorque.TorqueAtMaxUtilization;
        // A null speed at maximum utilization becomes 0 through GetValueOrDefault, and a negative
        // speed is stored as its magnitude.
        var speedAtMaxPossibleTorqueWithUtilization =
            Math.Abs(maxPossibleLoadCheckResults.UtilizationOfMaxPossibleTorque.SpeedAtMaxUtilization.GetValueOrDefault());
        var maxPossibleTorqueAvailable = maxPossibleLoadCheckResults.MaxPossibleTorqueAvailable;
        var peakLoadAvailable = maxPossibleLoadCheckResults.PeakLoadAvailable;
        // Peak force and its speed are read from the same peak point, looked up twice; the maximum
        // speed comes from the loads separately.
        var peakLoadTorque = loadsAtStage?.GetPeakLoadPointFromStandardLoads()?.Y;
        var maxSpeed = loadsAtStage?.GetMaxWorkSpeed();
        var speedOfMaxPeakLoad = loadsAtStage?.GetPeakLoadPointFromStandardLoads()?.X;
        var availableThermalTorque = thermalCheckResults.AvailableThermalTorque;
        
        // The final flag records whether the results came from a load cycle with segments or from
        // load characteristics.
        var dimensioningResults = new LinearMotorDimensioningResults(thermalLoadPoint, continuousCurvePointAtThermalLoadPoint, peakLoadPoint, maxCurvePointAtPeakLoadPoint,
            thermalUtilization, utilizationAtPeakLoadPoint,
            maxPossibleTorqueUtilization, maxPossibleTorqueWithUtilization, speedAtMaxPossibleTorqueWithUtilization,
            maxPossibleTorqueAvailable, peakLoadAvailable,
            peakLoadTorque, maxSpeed, speedOfMaxPeakLoad, availableThermalTorque, maxStaticLoadForceAtLowVelocity, loadsAtStage.HasLoadCycleWithSegments());
        return dimensioningResults;
    }

    /// <summary>
    /// Bundles the three frequencies; each is computed on its own and may be null.
    /// </summary>
    internal OutputFrequencies CalculateRequiredFrequencies(AllLoadsAtStage loads, LinearMotorSecondaryData secondaryData)
    {
        return new OutputFrequencies()
        {
            MaxRequiredFrequency = CalculateMaxRequiredOutputFrequency(loads, secondaryData),
            MinRequiredFrequency = CalculateMinRequiredOutputFrequency(loads, secondaryData),
            MinConstantFrequency = CalculateMinConstantOutputFrequency(loads, secondaryData),
        };
    }
    /// <summary>
    /// Maximum output frequency needed over the braking ramp and the working load, each converted
    /// from absolute speed with the secondary's pole pitch. Without secondary data or loads it
    /// returns null.
    /// </summary>
    public static double? CalculateMaxRequiredOutputFrequency(AllLoadsAtStage loads, LinearMotorSecondaryData secondaryData)
    {
        if (secondaryData is null)
            return null;
        if (loads is null)
            return null;

        // The braking ramp's speed counts because the converter must also supply it while braking.
        double? maxFrequencyOfFirstLoad = null;
        if (loads.ElectricalBrakingRamp?.LoadSpeed is not null)
            maxFrequencyOfFirstLoad =
            FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                Math.Abs(loads.ElectricalBrakingRamp.LoadSpeed), secondaryData.PolePitch);

        // A load cycle is preferred over load characteristics when its maximum-values data exists;
        // neither leaves this candidate null.
        double? maxFrequencyOfSecondLoad = null;
        if (loads.LoadCycleAtStage?.LoadCycle4MaxValues is not null)
        {
            maxFrequencyOfSecondLoad = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                Math.Abs(loads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed), secondaryData.PolePitch);
        }
        else if (loads.LoadCharacteristics is not null)
        {
            maxFrequencyOfSecondLoad = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                   Math.Abs(loads.LoadCharacteristics.AbsMaxWorkSpeedPoint.X), secondaryData.PolePitch);

        }

        // The two candidates are combined with SZMath.GetAvailableMax, which receives either value
        // as null when that source is absent.
        return SZMath.GetAvailableMax(maxFrequencyOfFirstLoad, maxFrequencyOfSecondLoad);
   }
    /// <summary>
    /// Minimum output frequency from the slowest work speed; load-cycle data is preferred, and with
    /// neither form of load the result is null.
    /// </summary>
    internal double? CalculateMinRequiredOutputFrequency(AllLoadsAtStage loads, LinearMotorSecondaryData secondaryData)
    {
        if (secondaryData is null)
            return null;
        if (loads is null)
            return null;

        // Uses the cycle's minimum work speed rather than a point, taken as an absolute value.
        if (loads.LoadCycleAtStage?.LoadCycle4MaxValues is not null)
            return   FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                Math.Abs(loads.LoadCycleAtStage.LoadCycle4MaxValues.MinimumWorkSpeed), secondaryData.PolePitch);
        if (loads.LoadCharacteristics is not null)
            return FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                Math.Abs(loads.LoadCharacteristics.AbsMinWorkSpeedPoint.X), secondaryData.PolePitch);
        return null;
    }

    /// <summary>
    /// Minimum frequency at constant speed; a null loads object or no constant-speed value gives
    /// null.
    /// </summary>
    internal double? CalculateMinConstantOutputFrequency(AllLoadsAtStage loads, LinearMotorSecondaryData secondaryData)
    {
        if (secondaryData is null)
            return null;

        // The null-conditional call makes missing loads return null here, without a separate check
        // as in the two methods above.
        var minConstantSpeed = loads?.GetMinConstantWorkSpeed();
        if (minConstantSpeed != null)
            return FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(
                Math.Abs(minConstantSpeed.Value), secondaryData.PolePitch);

        return null;
    }

    /// <summary>
    /// Derives the masses from the secondary track layout: the number of sections follows from the
    /// traversing distance and section lengths, then the mass calculator uses that count.
    /// </summary>
    internal static LinearMotorMasses CalculateMasses(LinearMotorDimSpecs dimSpecs,
        LinearMotorPrimaryAndSecondaryProductData productData)
    {
        // A missing traversing distance is treated as 1, and missing standard or extension
        // secondaries as length 0.
        var tracksCalculator = new SecondarySectionTracksCalculator(dimSpecs.MaxTraversingDistance ?? 1, dimSpecs.SecondarySectionConfig,
            productData.Primary.BasicData, productData.SecondaryStandard?.Length ?? 0, productData.SecondaryExtension?.Length ?? 0);
        var numberOfSections = tracksCalculator.CalculateNumberOfSections();
        // The precision-cooler flag and the water-cooling data of the primary also affect the
        // computed masses.
        var massCalculator = new LinearMotorMassCalculator(dimSpecs.PrecisionCoolerNeeded, numberOfSections, productData.Primary.BasicData,
            productData.Primary.WaterCoolingData, productData.SecondaryStandard,
            productData.SecondaryExtension);
        return massCalculator.CalculateMasses();
    }
}
