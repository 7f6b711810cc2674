/*
 * Works out the full dimensioning data of one linear motor and packs it into a result. Execute
 * validates the input, looks up whether a successor product exists, and determines the motor
 * voltage. It then reads the primary and secondary product data, plus extra data at the
 * fluctuation voltage when that applies. A missing product or missing operating data ends the run
 * early with a reduced result. Otherwise CalculateMotorDetails runs the force, current, mass and
 * time-curve calculations. Between stages Execute reports progress and checks for cancellation.
 * The only shared state is the set of adapters and providers injected at construction, which are
 * read but never reassigned.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorVoltage;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;

/// <summary>
/// Service job to get linear motor details
/// </summary>
public class GetLinearMotorDetailsServiceJob : ServiceJobExBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>
{
    //Fields
    private readonly IDBAdapterForLinearMotors _dbAdapterForMotor;
    /// <summary>
    /// The series adapter is used only to ask whether current calculation is allowed for the
    /// primary's series; the system-constraint adapter serves the successor lookup and both
    /// converter-combination reads.
    /// </summary>
    private readonly IDBAdapterForMotorSeries _dbAdapterForMotorSeries;
    private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;

    //Properties
    private IDeraterFactoryProvider DeraterFactoryProvider { get; }
    private IMotorCurveDataProvider MotorCurveDataProvider { get; }
    private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }
    /// <summary>
    /// Passed into every CalculateLinearMotorInput as the dimension-spec checker for the
    /// calculation.
    /// </summary>
    public ILinearMotorDimSpecChecks MotorDimSpecChecks { get; }

    /// <summary>
    /// Constructors
    /// </summary>
    /// <param name="serviceInfrastructure"></param>
    /// <param name="dbAdapterForMotor"></param>
    /// <param name="dbAdapterForMotorSeries"></param>
    /// /// <param name="dbAdapterForSysConstr"></param>
    public GetLinearMotorDetailsServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLinearMotors dbAdapterForMotor, IDBAdapterForMotorSeries dbAdapterForMotorSeries, IDBAdapterForSysConstr dbAdapterForSysConstr, IDeraterFactoryProvider deraterFactoryProvider, IMotorCurveDataProvider motorCurveDataProvider, IMotorVoltageDeterminator4Linear motorVoltageDeterminator, ILinearMotorDimSpecChecks motorDimSpecChecks)
         : base(serviceInfrastructure)
    {
        // The constructor stores the dependencies without checking them, so a null dependency only
        // fails when it is first used.
        _dbAdapterForMotor = dbAdapterForMotor;
        _dbAdapterForMotorSeries = dbAdapterForMotorSeries;
        _dbAdapterForSysConstr = dbAdapterForSysConstr;

        DeraterFactoryProvider = deraterFactoryProvider;
        MotorCurveDataProvider = motorCurveDataProvider;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        MotorDimSpecChecks = motorDimSpecChecks;
    }

    /// <summary>
    /// Execute the job
    /// </summary>
    /// <param name="input"></param>
    /// <param name="progress"></param>
    /// <param name="cancelToken"></param>
    /// <returns></returns>
    public override GetLinearMotorDetailsResult Execute(GetLinearMotorDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // The same increment is reported twice, at the start and after the calculation, and only a
        // run that completes the calculation reaches the second report.
        var oneStep = 1;
        // First report
        progress?.Report(oneStep, cancelToken);
        // Missing parts give a result whose last two flags are false; the successor lookup has not
        // run yet, so its flag is false as well.
        if (CheckInputParameters(input) == false)
        {
            // Null-conditional access is needed because input itself may be null at this point.
            return new GetLinearMotorDetailsResult(input?.MotorDataId?.OrderNumber, false, false);
        }

        // The successor check runs before any early return after validation, so the no-voltage,
        // missing-product and missing-operating-data results all carry the flag.
        var hasSuccessorProduct = SuccessorProductHelper.HasSuccessorProduct(_dbAdapterForSysConstr, input.ConfigurationRelatedData?.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber);

        //Determination of the motor voltage, with three fallbacks
        MotorVoltageData? motorVoltageData = MotorVoltageDeterminator.GetRelevantMotorVoltageData(
            new MotorBaseTypeId(new ProductId(input.MotorDataId.OrderNumber)), input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);
        // Without voltage data no product can be read, so the result keeps the input order number
        // and marks the run unsuccessful.
        if (motorVoltageData == null)
        {
            return new GetLinearMotorDetailsResult(input.MotorDataId.OrderNumber, false, hasSuccessorProduct);
        }

        // The primary may still be null here, because the ! operators only silence warnings;
        // HandleNotAvailableProduct checks it before any calculation uses it.
        var (motorPrimaryAndSecondaryData, motorProductDataWithStf) = GetRequiredProductData(input, motorVoltageData);


        // Check cancellation
        cancelToken.ThrowIfCancellationRequested();

        // Handle motor not available cases
        if (HandleNotAvailableProduct(input, motorPrimaryAndSecondaryData.Primary, motorVoltageData, hasSuccessorProduct, out var early))
        {
            // When the handler returns true it has always set a non-null result, which the !
            // relies on.
            return early!;
        }

        // Calculate motor details
        var motorDetails = CalculateMotorDetails(input, motorPrimaryAndSecondaryData, motorProductDataWithStf, motorVoltageData, cancelToken);

        //Progress
        progress?.Report(oneStep, cancelToken);

        //Check if a configuration was active or not
        var orderNumberUsed = input.ConfigurationRelatedData.UseConfiguration ? input.ConfigurationRelatedData.MotorConfigurationResultsProvider.MotorPrimaryOrderNumber : input.MotorDataId.OrderNumber;

        // Check cancellation
        cancelToken.ThrowIfCancellationRequested();

        // The gantry flag comes from comparing the two gantry order-number entries with
        // EqualsIgnoreOrder.
        var gantrySameMotor = input.GantryMotorOrderNumbers.Item1.EqualsIgnoreOrder(input.GantryMotorOrderNumbers.Item2);

        // When a configuration is active, the result carries the configuration's primary order
        // number instead of the input one.
        return new GetLinearMotorDetailsResult(orderNumberUsed, motorVoltageData, motorDetails, true, true, hasSuccessorProduct, gantrySameMotor);
    }

    /// <summary>
    /// Structural gaps return false, so the caller answers with an invalid result. Missing ambient
    /// conditions, or a missing configuration provider while a configuration is in use, throw
    /// instead and reach the caller as an exception.
    /// </summary>
    private static bool CheckInputParameters(GetLinearMotorDetailsInput input)
    {
        if (input == null) return false;
        // Covers both a null MotorDataId and a null or empty order number.
        if (string.IsNullOrEmpty(input.MotorDataId?.OrderNumber)) return false;
        if (input.PortfolioAndDimSpecSettings == null) return false;
        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings == null) return false;
        if (input.PortfolioAndDimSpecSettings.MotorDimSpecs == null) return false;
        if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages == null) return false;

        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
            throw new ArgumentNullException(nameof(input), "AmbientConditions");
        // The provider is checked only when UseConfiguration is true, because later code
        // dereferences it without a null check only in that case.
        if (input.ConfigurationRelatedData.UseConfiguration && input.ConfigurationRelatedData.MotorConfigurationResultsProvider == null)
            throw new ArgumentNullException(nameof(input), "MotorConfigurationResultsProvider");
        return true;
    }

    /// <summary>
    /// Reads the primary at the motor terminal voltage, then both secondary parts through the order
    /// numbers stored in the primary's basic data. When supply fluctuations exist, it also reads
    /// the primary a second time at VoltageForCurveWithFluctuations.
    /// </summary>
    private (LinearMotorPrimaryAndSecondaryProductData primaryAndSecondaryData, LinearMotorProductData? productDataWithStf) GetRequiredProductData(GetLinearMotorDetailsInput input, IMotorOrDriveSystemVoltageData motorVoltageData)
    {
        LinearMotorProductData primaryProductData = _dbAdapterForMotor.GetMotorByConditions(
            input.MotorDataId, motorVoltageData.MotorTerminalVoltage, input.PortfolioAndDimSpecSettings.MotorDimSpecs)!;
        //The secondary part of the main drive
        var secondaryProductData = _dbAdapterForMotor.GetSecondaryPartByOrderNumber(primaryProductData?.BasicData?.SecondarySection)!;
        //The secondary extension part of the main drive
        var secondaryExtProductData = _dbAdapterForMotor.GetSecondaryPartByOrderNumber(primaryProductData?.BasicData?.SecondarySectionExt)!;

        // This stays null without supply fluctuations, and CalculateMotorDetails reads it only
        // when fluctuations exist.
        LinearMotorProductData? productDataWithStf = default;
        //Read the product data for increased voltage for curve display (only if supply fluctuation was entered)
        if (motorVoltageData.HasSupplyFluctuations)
        {
            productDataWithStf = _dbAdapterForMotor.GetMotorByConditions(
               input.MotorDataId, motorVoltageData.VoltageForCurveWithFluctuations, input.PortfolioAndDimSpecSettings.MotorDimSpecs);
        }

        // A null primary is wrapped as is; the null-conditional reads above keep it from throwing
        // in this method's own code.
        return (new LinearMotorPrimaryAndSecondaryProductData(primaryProductData!, secondaryProductData, secondaryExtProductData), productDataWithStf);
    }
    /// <summary>
    /// Returns true with a finished result when the run must stop. A null product gives an
    /// unsuccessful result. A product without operating data gives a result built from the product
    /// data alone, with the flags false and true. Otherwise it returns false with a placeholder
    /// result that Execute ignores.
    /// </summary>
    private bool HandleNotAvailableProduct(GetLinearMotorDetailsInput input, LinearMotorProductData? motorProduct, MotorVoltageData motorVoltageData, bool hasSuccessorProduct, out GetLinearMotorDetailsResult? getLinearMotorDetailsResult)
    {
        if (motorProduct == null)
        {
            getLinearMotorDetailsResult = new GetLinearMotorDetailsResult(input.MotorDataId.OrderNumber, false, hasSuccessorProduct);
            return true;
        }

        if (!motorProduct.IsOpDataAvailable)
        {
            var motorDimensioningData = GetMotorCompleteDimensioningDataFromProductData(motorProduct);
            // This result uses the product's own order number and passes true as the gantry flag
            // without comparing the gantry order numbers.
            getLinearMotorDetailsResult = new GetLinearMotorDetailsResult(motorProduct.ProductId.OrderNumber, motorVoltageData,
                motorDimensioningData, false, true, hasSuccessorProduct, true);
            return true;
        }

        getLinearMotorDetailsResult = new GetLinearMotorDetailsResult(string.Empty, false, hasSuccessorProduct);
        return false;
    }
    /// <summary>
    /// Builds dimensioning data from catalogue data only. Every check is marked Irrelevant except
    /// two: basic data is Error when absent and Ok otherwise, and operating data is Ok or Error. On
    /// the only call path IsOpDataAvailable is false, so the operating-data entry is always Error
    /// there.
    /// </summary>
    private LinearMotorCompleteDimensioningData GetMotorCompleteDimensioningDataFromProductData(LinearMotorProductData motorProductData)
    {
        var dimStatus = new LinearMotorDimensioningStatus
        (
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            new(global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant),
            motorProductData.BasicData == null ? global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error : global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok,
            motorProductData.IsOpDataAvailable ? global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok : global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error,
            global::Shared.Common.DomainModel.Commons.Enums.ValidationResult.Irrelevant
        );
        // Only the product data and the status are set; every calculated part stays null.
        var result = new LinearMotorCompleteDimensioningData(motorProductData, null, null, dimStatus, null, null, null, null, null, null, null, null, null, null, null);
        return result;
    }

    /// <summary>
    /// Gathers converter combinations, curve providers, configuration consequences, air gap and
    /// derater. It runs the results calculator and then derives currents, masses and time curves
    /// from its output.
    /// </summary>
    private LinearMotorCompleteDimensioningData CalculateMotorDetails(GetLinearMotorDetailsInput input, LinearMotorPrimaryAndSecondaryProductData motorPrimaryAndSecondaryData,
        LinearMotorProductData motorProductDataWithStf, MotorVoltageData motorVoltageData, CancellationToken cancelToken)
    {
        // Read FC combination data
        List<MotorFreqConvCombinationData>? freqConvCombinations = null;
        var convSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();
        // Frequency converter combinations are read only when the converter provider yields a
        // series id; otherwise the list stays null.
        if (convSeriesId.HasValue)
        {
            freqConvCombinations = _dbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                motorPrimaryAndSecondaryData.Primary.BasicData.SeriesId, convSeriesId.Value);
        }
        List<MotorConverterConfCombination>? motorConvCombinations = null;
        var usedMotorOrderNumber = input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber;
        // Configuration combinations need both a configured primary order number and converter
        // order numbers, and otherwise stay null.
        if (usedMotorOrderNumber != null)
        {
            var convOrderNumbers = input.AuxiliaryInterfaces.ConverterDataProvider?.GetOrderNumbersForOptionCombinationValidation(cancelToken);
            if (convOrderNumbers != null)
            {
                motorConvCombinations = _dbAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(usedMotorOrderNumber, string.Empty, [.. convOrderNumbers.OrderNumbers]);
            }
        }

        // Determine the correct curve data to use for calculations
        var motorCurveDataProvider4Motor = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorPrimaryAndSecondaryData.Primary);
        // The fluctuation curve provider is null without fluctuations. With fluctuations it uses
        // the fluctuation product's curves when they exist, and otherwise falls back to the main
        // motor's provider.
        IMotorCurveDataContent? motorCurveDataProvider4StfMotor = null;
        if (motorVoltageData.HasSupplyFluctuations)
        {
            if (motorProductDataWithStf?.Curves != null)
            {
                motorCurveDataProvider4StfMotor = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorProductDataWithStf);
            }
            else
            {
                motorCurveDataProvider4StfMotor = motorCurveDataProvider4Motor;
            }
        }

        // Read the configuration results (if a configuration is active)
        LinearMotorConfigConsequences? motorConfigConsequences = null;
        // Consequences exist only for an active configuration; without one the cover type passed
        // to the air-gap calculation is null.
        if (input.ConfigurationRelatedData.UseConfiguration)
        {
            motorConfigConsequences = ExtractMotorConfigurationConsequences.ExtractConsequencesLinear(
                input.ConfigurationRelatedData.MotorConfigurationResultsProvider.GetConfigurationResult(cancelToken).PrimaryConsequenceDictionary);
        }

        // The air gap must be computed before the derater is chosen, because the derater depends
        // on it together with the ambient conditions.
        var motorAirGap = AirGapCalculator.CalculateAirGap(motorPrimaryAndSecondaryData.Primary.BasicData.AirGap,
            input.PortfolioAndDimSpecSettings.MotorDimSpecs.AirGap, motorPrimaryAndSecondaryData.Primary.BasicData.AirGapOffsetCover, motorConfigConsequences?.CoverType);

        var derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorPrimaryAndSecondaryData.Primary,
            input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.AmbientConditions!, motorAirGap);

        // Prepare input object used for calculations
        var assessmentInput4CalcLinearMotorModel = new CalculateLinearMotorInput
            (motorPrimaryAndSecondaryData, motorCurveDataProvider4Motor, motorCurveDataProvider4StfMotor, new FilterApplicatorEmpty(),
            new LinearPortfolioSettingsChecks(), input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            MotorDimSpecChecks, input.PortfolioAndDimSpecSettings.MotorDimSpecs, motorConfigConsequences,
            input.LoadProvider, motorVoltageData, freqConvCombinations, motorConvCombinations,
            input.AuxiliaryInterfaces.ConverterDataProvider, input.AuxiliaryInterfaces.CheckMotorConverterCombination);

        // Do all calculations
#pragma warning disable S3264 // Events should be invoked
        var calculate = new LinearMotorResultsCalculator(new LinearMotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater2Use), new TimeCurveBuilder());
        // The calculator's output (adjusted data, loads on the motor, dimensioning results and
        // status, envelope curve, frequencies, time curves) feeds every step below.
        var motorResultsCalculator = calculate.CalculateMotorResults(assessmentInput4CalcLinearMotorModel);
#pragma warning restore S3264 // Events should be invoked

        //Current calculation
        var motorCurrentsWithCourse = LinearMotorCurrentsCalculator.CalculateMotorCurrentsWithCourse(
            _dbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorPrimaryAndSecondaryData.Primary.BasicData.SeriesId),
            motorVoltageData, motorResultsCalculator.LoadsOnMotor, motorPrimaryAndSecondaryData.Primary, motorResultsCalculator.AdjustedData, motorCurveDataProvider4Motor);

        // The electrical braking current is merged into the per-load currents and is also kept
        // separately in the same object.
        var curveBraking = motorCurrentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking;
        var motorCurrentsForLoads = new MotorCurrentsForLoads(
            MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(motorCurrentsWithCourse.CurrentsForLoads.CurrentsForLoad, curveBraking),
            motorCurrentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking);
       

        
        // Currents at the two adjusted operating points are computed apart from the load currents,
        // from adjusted data only.
        var motorCurrentsAdjusted = CalculateMotorCurrentsAdjusted(motorVoltageData, motorResultsCalculator.AdjustedData, motorPrimaryAndSecondaryData.Primary, motorCurveDataProvider4Motor);

        //Mass calculation
        var numberOfTracks = new SecondarySectionTracksCalculator(input.PortfolioAndDimSpecSettings.MotorDimSpecs.MaxTraversingDistance ?? 1.0,
            input.PortfolioAndDimSpecSettings.MotorDimSpecs.SecondarySectionConfig, motorPrimaryAndSecondaryData.Primary.BasicData, motorPrimaryAndSecondaryData.SecondaryStandard?.Length ?? 0, motorPrimaryAndSecondaryData.SecondaryExtension?.Length ?? 0).CalculateNumberOfSections();
        // The section count assumes a traversing distance of 1.0 when none is given, and a length
        // of 0 for a missing secondary part, before the masses are calculated.
        var masses = new LinearMotorMassCalculator(input.PortfolioAndDimSpecSettings.MotorDimSpecs.PrecisionCoolerNeeded,
            numberOfTracks, motorPrimaryAndSecondaryData.Primary.BasicData, motorPrimaryAndSecondaryData.Primary.WaterCoolingData,
            motorPrimaryAndSecondaryData.SecondaryStandard, motorPrimaryAndSecondaryData.SecondaryExtension).CalculateMasses();
         

        //Time curve info
        TimeCurveInfos? timeCurveInfos = default;
        // Time curve info exists only when the calculator produced time curves; it is keyed by the
        // input order number, not by the configured one.
        if (motorResultsCalculator.MotorTimeCurves != null)
        {
            timeCurveInfos = new TimeCurveInfos(input.MotorDataId.OrderNumber, motorResultsCalculator.MotorTimeCurves.LoadTorqueWithMotorInertiaCurve,
            motorResultsCalculator.MotorTimeCurves.LoadTorqueWithoutMotorInertiaCurve, motorResultsCalculator.MotorTimeCurves.LoadPowerWithMotorInertiaCurve, motorResultsCalculator.MotorTimeCurves.LoadPowerWithoutMotorInertiaCurve, motorResultsCalculator.MotorTimeCurves.MotorSpeedCurve);
        }

        // The second-to-last slot is always null on this path.
        LinearMotorCompleteDimensioningData result = new LinearMotorCompleteDimensioningData(motorPrimaryAndSecondaryData.Primary, motorResultsCalculator.AdjustedData,
             motorResultsCalculator.DimensioningResults, motorResultsCalculator.DimensioningStatus, motorResultsCalculator.LoadEnvelopeCurve,
             motorResultsCalculator.LoadsOnMotor?.LoadCharacteristics, motorResultsCalculator.BrakingRampChecksResult, motorCurrentsForLoads,
             motorResultsCalculator.RequiredOutputFrequency, motorResultsCalculator.MinimumOutputFrequency, motorResultsCalculator.MinConstantFrequency,
             motorCurrentsAdjusted, masses, null, timeCurveInfos);

        return result;
    }

    /// <summary>
    /// Computes the current at two points on the primary: (velocity at rated force adjusted, rated
    /// force derated) and (velocity at max force adjusted, max force adjusted). A missing max force
    /// becomes 0 through GetValueOrDefault, so that point is taken at zero force.
    /// </summary>
    private LinearMotorCurrentsAdjusted CalculateMotorCurrentsAdjusted(IMotorOrDriveSystemVoltageData motorVoltageData,
        LinearMotorDataAdjusted motorDataAdjusted, LinearMotorProductData motorProductData, IMotorCurveDataContent motorCurveDataContent)
    {
        // Only supported for the primary motor at the moment
        var maxSpeedNominalForceCurrent = LinearMotorCurrentsCalculator.CalculateMotorCurrent(motorVoltageData,
            new global::Shared.Common.DomainModel.Commons.Curves.DataClasses.CurvePoint2D(motorDataAdjusted.VelocityAtRatedForceAdjusted, motorDataAdjusted.RatedForceDerated),
            motorProductData, motorCurveDataContent);
        var maxSpeedMaxForceCurrent = LinearMotorCurrentsCalculator.CalculateMotorCurrent(motorVoltageData,
            new global::Shared.Common.DomainModel.Commons.Curves.DataClasses.CurvePoint2D(motorDataAdjusted.VelocityAtMaxForceAdjusted, motorDataAdjusted.MaxForceAdjusted.GetValueOrDefault()),
            motorProductData, motorCurveDataContent);

        var result = new LinearMotorCurrentsAdjusted(maxSpeedNominalForceCurrent, maxSpeedMaxForceCurrent);
        return result;

    }
}
