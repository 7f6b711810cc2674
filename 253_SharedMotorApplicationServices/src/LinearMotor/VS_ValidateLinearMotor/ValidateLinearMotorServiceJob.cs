/*
 * Validates one linear motor against the request's specifications. It resolves motor voltage data,
 * loads primary and secondary product data, builds a calculation input, computes dimensioning
 * results and motor currents, and packs them into a ValidateLinearMotorResult. Execute is the only
 * public entry point. Each early exit logs through SizerLogger and returns a result in which only
 * the dimensioning status is set. Cancellation is checked between the expensive steps, so a
 * cancelled run throws instead of returning a partial result. The injected adapters and providers
 * are read-only after construction.
 */
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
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

namespace Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor
{
public class ValidateLinearMotorServiceJob : ServiceJobExBase<ValidateLinearMotorInput, ValidateLinearMotorResult>
{
    /// <summary>
    /// Injected collaborators are set once by the constructor and never checked for null there. A
    /// null one only fails when Execute reaches its use.
    /// </summary>
    public IDBAdapterForLinearMotors DbAdapterForLinearMotor { get; }
    public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    public IMotorCurveDataProvider MotorCurveDataProvider { get; }
    public IDeraterFactoryProvider DeraterFactoryProvider { get; }
    public ILinearMotorDimSpecChecks MotorDimSpecChecks { get; }
    public IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }


    public ValidateLinearMotorServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLinearMotors dbAdapterForLinearMotor, IDBAdapterForMotorSeries dbAdapterForMotorSeries, IDBAdapterForSysConstr dbAdapterForSysConstr, IMotorCurveDataProvider motorCurveDataProvider, IDeraterFactoryProvider deraterFactoryProvider, ILinearMotorDimSpecChecks motorDimSpecChecks, IMotorVoltageDeterminator4Linear motorVoltageDeterminator)
        : base(serviceInfrastructure)
    {
        DbAdapterForLinearMotor = dbAdapterForLinearMotor;
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        MotorCurveDataProvider = motorCurveDataProvider;
        DeraterFactoryProvider = deraterFactoryProvider;
        MotorDimSpecChecks = motorDimSpecChecks;
        MotorVoltageDeterminator = motorVoltageDeterminator;
    }


    /// <summary>
    /// The steps must run in order. Voltage data selects the product row, product data drives the
    /// converter combinations and the curve provider, and configuration consequences feed the air
    /// gap, which feeds the derater. Each failed precondition returns a status-only result.
    /// </summary>
    public override ValidateLinearMotorResult Execute(ValidateLinearMotorInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        const double initialProgress = 1;
        // Progress may be null. A first value of 1 is reported before any work, so callers see
        // activity even when validation exits early.
        progress?.Report((int)initialProgress, cancelToken);
        // This all-null result is what the caller receives when the input check fails, so Execute
        // returns an object rather than null on that path.
        var result = ValidateLinearMotorResult.CreateWithNullValues();
        // Returns false for a missing order number or missing specifications, but throws when
        // ambient conditions are missing.
        if (!CheckInputParameters(input))
            return result;

        // The base type id is built from the order number alone, with an empty second ProductId
        // part. The converter data provider comes from the request's auxiliary interfaces.
        var motorVoltageData = MotorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(input.DataId.OrderNumber, string.Empty)), input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);
        // Missing voltage data is reported with the same status as missing product data further
        // down.
        if (motorVoltageData == null)
        {
            SizerLogger?.Info("VS_ValidateLinearMotor-- No valid motor voltage data could be gathered");
            return ReturnWithProductNotInDbValidationError();
        }

        // A null series info and a null or empty series name both take this exit.
        if (string.IsNullOrEmpty(motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesName))
        {
            SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
            return ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError();
        }

        // A NaN DC link voltage has its own status helper. Unlike the series-name case, it leaves
        // most sub-statuses at their defaults.
        if (double.IsNaN(motorVoltageData.DcLinkVoltage))
        {
            SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
            return ReturnWithDcLinkVoltageDataNotAvailableValidationError();
        }

        // The product row depends on the terminal voltage taken from the voltage data, which is
        // why voltage resolution must come first.
        var motorProductData = DbAdapterForLinearMotor.GetMotorByConditions(input.DataId, motorVoltageData.MotorTerminalVoltage, input.Specifications);
        // Two secondary parts are looked up, one for SecondarySection and one for
        // SecondarySectionExt.
        var secondaryProductData = DbAdapterForLinearMotor.GetSecondaryPartByOrderNumber(motorProductData?.BasicData?.SecondarySection);
        var secondaryProductDataExt = DbAdapterForLinearMotor.GetSecondaryPartByOrderNumber(motorProductData?.BasicData?.SecondarySectionExt);
        cancelToken.ThrowIfCancellationRequested();

        // Only the primary part and the main secondary part are required. The extension part may
        // be null and is passed into the calculation as it is.
        if (motorProductData == null || secondaryProductData == null)
        {
            SizerLogger?.Info("VS_ValidateLinearMotor-- No valid linear motor (primary or secondary) product data could be found");
            return ReturnWithProductNotInDbValidationError();
        }

        if (!motorProductData.IsOpDataAvailable)
        {
            SizerLogger?.Info("VS_ValidateLinearMotor-- No valid linear motor operational data could be found");
            return ReturnWithOperationalDataNotAvailable();
        }

        // When no converter series id is selected, GetMotorFreqConvCombinations returns an empty
        // list instead of querying.
        var selectedFcSeriesId =  input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();
        var fcCombinations =  GetMotorFreqConvCombinations(motorProductData, selectedFcSeriesId);
        cancelToken.ThrowIfCancellationRequested();

        // The configuration result is used twice: its consequences feed the calculation and the
        // air gap, and the result itself is returned unchanged in the final
        // ValidateLinearMotorResult.
        var configResult = input.MotorConfigResultsProvider.GetConfigurationResult(cancelToken);
        var motorConfigurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequencesLinear(configResult.PrimaryConsequenceDictionary);
        cancelToken.ThrowIfCancellationRequested();

        // The curve provider is chosen per product from the injected one. The same chosen provider
        // is later passed to the current calculation so both steps use matching curves.
        var motorCurveDataProvider = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorProductData );
        // The calculation input gets an empty filter applicator and a fresh portfolio settings
        // checker. Two of its arguments are passed as null.
        var calculateMotorInput = new CalculateLinearMotorInput(new LinearMotorPrimaryAndSecondaryProductData(motorProductData, secondaryProductData, secondaryProductDataExt),
                                                            motorCurveDataProvider,
                                                            null,
                                                            new FilterApplicatorEmpty(),
                                                            new LinearPortfolioSettingsChecks(),
                                                            input.PortfolioSelectionSettings,
                                                            MotorDimSpecChecks,
                                                            input.Specifications,
                                                            motorConfigurationConsequences,
                                                            input.LoadProvider,
                                                            motorVoltageData,
                                                            fcCombinations,
                                                            null,
                                                            input.AuxiliaryInterfaces.ConverterDataProvider,
                                                            input.AuxiliaryInterfaces.CheckMotorConverterCombination);

        // The effective air gap combines the catalogue air gap, the specified air gap, the cover
        // offset and the cover type from the configuration consequences, so it can only be
        // computed after those consequences are extracted.
        var airGap = AirGapCalculator.CalculateAirGap(motorProductData.BasicData.AirGap, input.Specifications.AirGap, motorProductData.BasicData.AirGapOffsetCover, motorConfigurationConsequences.CoverType);

        // The derater needs the ambient conditions. This is why CheckInputParameters throws
        // instead of returning false when they are missing.
        var derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductData, input.PortfolioSelectionSettings.AmbientConditions, airGap);
        // Environmental adjustment uses the derater, and time curves are not built because the
        // time curve builder is empty. LoadsOnMotor and AdjustedData from this result drive the
        // current calculation.
        var result2Use = new LinearMotorResultsCalculator(new LinearMotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater),
                                              new TimeCurveBuilderEmpty()).CalculateMotorResults(calculateMotorInput);
        cancelToken.ThrowIfCancellationRequested();


        // Whether currents are actually calculated depends on a per-series flag from the motor
        // series adapter, keyed by the product's SeriesId.
        var calculatedMotorCurrentsWithCourse = LinearMotorCurrentsCalculator.CalculateMotorCurrentsWithCourse(DbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId),
                                                                                                                motorVoltageData,
                                                                                                                result2Use.LoadsOnMotor,
                                                                                                                motorProductData,
                                                                                                                result2Use.AdjustedData, motorCurveDataProvider);

        // The braking current is merged into the per-load currents and also kept as its own value
        // in the resulting MotorCurrentsForLoads.
        var mergedCurrentsForLoads = MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(calculatedMotorCurrentsWithCourse.CurrentsForLoads.CurrentsForLoad, calculatedMotorCurrentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking);
        var calculatedMotorCurrents = new MotorCurrentsForLoads(mergedCurrentsForLoads, calculatedMotorCurrentsWithCourse.CurrentsForLoads.CurrentForElectricalBraking);
        cancelToken.ThrowIfCancellationRequested();

        // On success the result carries the dimensioning status, configuration result, currents,
        // required output frequency and braking-ramp checks. The early-exit helpers leave all but
        // the status null.
        result = new ValidateLinearMotorResult(result2Use.DimensioningStatus, configResult, calculatedMotorCurrents, result2Use.RequiredOutputFrequency, result2Use.BrakingRampChecksResult);
        return result;
    }

    /// <summary>
    /// Returns an empty list when the series id or the product is null. Otherwise it queries system
    /// constraints by the motor's SeriesId and the selected converter series.
    /// </summary>
    private List<MotorFreqConvCombinationData> GetMotorFreqConvCombinations(LinearMotorProductData motorProductData, int? selectedFcSeriesId)
    {
        if (selectedFcSeriesId == null || motorProductData == null)
            return new List<MotorFreqConvCombinationData>(0);
        return DbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(motorProductData.BasicData.SeriesId, selectedFcSeriesId.Value);
    }

    /// <summary>
    /// Used when the DC link voltage is NaN. The mains status keeps two Irrelevant entries and a
    /// third Unknown, the eighth top-level status is Irrelevant, and the remaining sub-statuses are
    /// default-constructed.
    /// </summary>
    private static ValidateLinearMotorResult ReturnWithDcLinkVoltageDataNotAvailableValidationError() 
    { 
        return new ValidateLinearMotorResult(dimensioningStatus: new LinearMotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(),
                                                                                                        new MotorDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Unknown),
                                                                                                        new MotorDimensioningStatusConstraints(),
                                                                                                        new MotorDimensioningStatusLoadMotor(),
                                                                                                        new MotorDimensioningStatusPortfolioSettings(),
                                                                                                        new LinearMotorStatusDimSpecs(),
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Irrelevant,
                                                                                                        ValidationResult.Unknown),
                                                                                                        null,
                                                                                                        null,
                                                                                                        null,
                                                                                                        null);
    }

    /// <summary>
    /// Used for missing voltage data or missing product rows. All sub-statuses are
    /// default-constructed and the three top-level statuses are Unknown.
    /// </summary>
    private static ValidateLinearMotorResult ReturnWithProductNotInDbValidationError()
    {
        return new ValidateLinearMotorResult(dimensioningStatus: new LinearMotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(),
                                                                                                        new MotorDimensioningStatusMains(),
                                                                                                        new MotorDimensioningStatusConstraints(),
                                                                                                        new MotorDimensioningStatusLoadMotor(),
                                                                                                        new MotorDimensioningStatusPortfolioSettings(),
                                                                                                        new LinearMotorStatusDimSpecs(),
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Unknown),
                                                                                                        null,
                                                                                                        null,
                                                                                                        null,
                                                                                                        null);
    }

    /// <summary>
    /// Used when no converter series name is available. Every sub-status is Irrelevant, while the
    /// seventh and ninth top-level statuses stay Unknown.
    /// </summary>
    private ValidateLinearMotorResult ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError()
    {
        return new ValidateLinearMotorResult(dimensioningStatus: new LinearMotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant, ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusConstraints(ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant),
                                                                                                        new LinearMotorStatusDimSpecs(ValidationResult.Irrelevant),
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Irrelevant,
                                                                                                        ValidationResult.Unknown),
                                                                                                        null,
                                                                                                        null,
                                                                                                        null,
                                                                                                        null);
    }

    /// <summary>
    /// Used when operational data is missing. It matches the series-name helper except that the
    /// eighth top-level status is Unknown instead of Irrelevant.
    /// </summary>
    private static ValidateLinearMotorResult ReturnWithOperationalDataNotAvailable()
    {
        return new ValidateLinearMotorResult(dimensioningStatus: new LinearMotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant, ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusConstraints(ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant),
                                                                                                        new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant),
                                                                                                        new LinearMotorStatusDimSpecs(ValidationResult.Irrelevant),
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Unknown,
                                                                                                        ValidationResult.Unknown),
                                                                                                        null,
                                                                                                        null,
                                                                                                        null,
                                                                                                        null);
    }

    /// <summary>
    /// When this returns true, input, DataId, the order number, Specifications and the ambient
    /// conditions are all non-null. NotNullWhen(true) tells the compiler so for input.
    /// </summary>
    private static bool CheckInputParameters([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] ValidateLinearMotorInput input)
    {
        if (string.IsNullOrEmpty(input?.DataId?.OrderNumber))
            return false;

        if (input.Specifications == null)
            return false;

        // Unlike the two checks above, a missing ambient condition aborts with an exception
        // instead of a null-value result.
        if (input.PortfolioSelectionSettings?.AmbientConditions == null)
            throw new ArgumentNullException("We expect motor ambient conditions. AmbientConditions is null");

        return true;
    }
}
}
