/*
 * Searches the product database for geared motors, each a motor paired with a gearbox and
 * optionally brake and converter data, that can drive the given loads, and returns them as a
 * sorted result that holds at most 50 sets. Execute computes context flags first and creates an
 * empty result, so every early exit still carries those flags. After input validation it takes the
 * most asymmetric load data and derives motor voltage data. It then gathers gearbox, motor, brake
 * and converter-combination products, sorts them and hands them to a dimensioning strategy. The
 * sets it finds are extended with systemic data where the portfolio asks for it, re-sorted and
 * truncated. The injected adapters and calculators are stored once in the constructor and shared
 * by all of these stages.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors.Strategies;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Hydra;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorSorting;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;

/// <summary>
/// Die Applikationsdienste umfassen allgemein alle verfahrens-, prozess- und aufgabenorientierten Funktionen. Die Geschäftslogik eines
/// Produktionsprogramms wird im Applikationsdienst zusammengefasst. Der Applikationsdienst bildet die Schnittstelle zwischen den
/// Domainendiensten/Domainenmodell und der Oberfläche. Es gibt haupsächlich zwei Arten von Applikationsdiensten:
/// ● Query-Services: dienen vor allem dem Zweck, die Oberfläche mit benötigten Daten zu versorgen
/// ● Command-Services: auslösen von Aktionen, die Änderungen am zugrunde liegenden System vornehmen
/// </summary>
/// <seealso cref="CancelableProgress{T}" />
public class FindSuitableGearedMotorsServiceJob : ServiceJobExBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>
{
    /// <summary>
    /// Used for most product queries in this job: the distinct gearbox series, gearbox and motor
    /// products, thermal parameters and mechanical brakes. It is also passed on to the speed
    /// utilization dependencies.
    /// </summary>
    public IDBAdapterForMotors DbAdapterForMotor { get; }

    /// <summary>
    /// Used only as part of the speed utilization dependencies that are handed to the dimensioning
    /// strategy.
    /// </summary>
    public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }

    /// <summary>
    /// Queried only when a converter series id is known, to load motor/converter combination data.
    /// </summary>
    public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }

    /// <summary>
    /// Handed to the strategy factory and again to the strategy's search call, so both share one
    /// instance.
    /// </summary>
    public IHydraCalculator HydraCalculator { get; }

    /// <summary>
    /// Builds the gearbox check that the dimensioning strategy applies, based on the geared dim
    /// specs, the portfolio and the load provider.
    /// </summary>
    public IGearboxChecksFactory GearboxChecksFactory { get; }

    public IMotorCurveDataProvider MotorCurveDataProvider { get; }

    public IDeraterFactoryProvider DeraterFactoryProvider { get; }

    public IMotorDimSpecChecks4FindSuitable MotorDimSpecChecks4FindSuitable { get; }

    public IGearboxDimSpecChecks4FindSuitable GearboxDimSpecChecks4FindSuitable { get; }

    public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    /// <summary>
    /// Serves two stages: it is part of the speed utilization dependencies during the search, and
    /// it supplies the systemic data that is added to each set afterwards.
    /// </summary>
    public ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }

    /// <summary>
    /// Passed into the speed utilization dependencies, which the strategy uses for speed
    /// utilization checks.
    /// </summary>
    public ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="FindSuitableGearedMotorsServiceJob" /> class.
    /// </summary>
    /// <param name="serviceInfrastructure">The service infrastructure.</param>
    /// <param name="dbAdapterForMotorSeries">The database adapter for motor series.</param>
    /// <param name="dbAdapterForMotor">The database adapter for motors.</param>
    /// <param name="dbAdapterForSysConstr">The database adapter for system constraints.</param>
    /// <param name="hydraCalculator">The hydra calculator.</param>
    /// <param name="gearboxChecksFactory">The gearbox checks factory, uses following IDerateFactory with variable parameters</param>
    /// <param name="motorCurveDataProvider">motor curve data</param>
    /// <param name="deraterFactoryProvider">Support class for calculation Motor power with Temperature and Ambient Temperature</param>
    /// <param name="motorDimSpecChecks4FindSuitable">The motor dim spec checks for find suitable motors and gearboxes</param>
    /// <param name="gearboxDimSpecChecks4FindSuitable">The gearbox dim spec checks for find suitable motors and gearboxes</param>
    /// <param name="motorVoltageDeterminator">Support class for calculation Motor Voltages</param>
    /// <param name="systemicDataAtGearboxProvider">The provider for systemic data at gearbox</param>
    /// <param name="speedUtilizationFactory">The factory for speed utilization calculator</param>
    public FindSuitableGearedMotorsServiceJob(
        IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForMotorSeries dbAdapterForMotorSeries,
        IDBAdapterForMotors dbAdapterForMotor,
        IDBAdapterForSysConstr dbAdapterForSysConstr,
        IHydraCalculator hydraCalculator,
        IGearboxChecksFactory gearboxChecksFactory,
        IMotorCurveDataProvider motorCurveDataProvider,
        IDeraterFactoryProvider deraterFactoryProvider,
        IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
        IGearboxDimSpecChecks4FindSuitable gearboxDimSpecChecks4FindSuitable,
        IMotorVoltageDeterminator motorVoltageDeterminator,
        ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
        ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
        : base(serviceInfrastructure)
    {
        // Each dependency is stored exactly as it was given; the private stages below read them
        // through these properties.
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        DbAdapterForMotor = dbAdapterForMotor;
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        HydraCalculator = hydraCalculator;
        GearboxChecksFactory = gearboxChecksFactory;
        MotorCurveDataProvider = motorCurveDataProvider;
        DeraterFactoryProvider = deraterFactoryProvider;
        MotorDimSpecChecks4FindSuitable = motorDimSpecChecks4FindSuitable;
        GearboxDimSpecChecks4FindSuitable = gearboxDimSpecChecks4FindSuitable;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
        SpeedUtilizationFactory = speedUtilizationFactory;
    }

    /// <summary>
    /// Führt den Service mit den angegebenen Parametern aus
    /// Die Applikationsdienste umfassen allgemein alle verfahrens-, prozess- und aufgabenorientierten Funktionen. Die Geschäftslogik eines
    /// Produktionsprogramms wird im Applikationsdienst zusammengefasst. Der Applikationsdienst bildet die Schnittstelle zwischen den
    /// Domainendiensten/Domainenmodell und der Oberfläche.
    /// </summary>
    /// <param name="input">The input.</param>
    /// <param name="progress">The progress.</param>
    /// <param name="cancelToken">The cancel token.</param>
    public override FindSuitableGearedMotorsResult Execute(FindSuitableGearedMotorsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Rejects a null input before any flag is computed; the null-conditional accesses that
        // follow never reach a null input.
        Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(input, nameof(input));

        (var motorSeriesMissing, var gearboxSeriesMissing, var eltSeriesMissing) = SelectedSeriesChecker.WereSeriesSelectedInPortfolio(
           input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
         input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.GearboxSeries,
         input?.AuxiliaryInterfaces?.ConverterDataProvider);

        // Computed before validation, so the caller can still see that dimensioning specs are
        // missing when the search itself is skipped.
        var isAnyDimSpecMissing = AreAnyDimSpecsMissing(input?.AuxiliaryInterfaces, input?.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications);

        // The checker reports which series are missing, so its three values are negated here; the
        // dim-spec flag is passed through unchanged.
        var contextFlags = new ContextFlagsForFindSuitableServices(!motorSeriesMissing, !gearboxSeriesMissing, !eltSeriesMissing, isAnyDimSpecMissing);

        var gearedMotorOrDriveSystemDataSets = new List<GearedMotorOrDriveSystemData>();

        // The result starts with an empty list, so every early return still hands the context
        // flags back to the caller.
        var findSuitableResult = new FindSuitableGearedMotorsResult(gearedMotorOrDriveSystemDataSets, contextFlags);

        // A failed check returns the empty result. CheckInputParameter can also throw
        // ArgumentException, when ambient conditions are missing or when a pole speed frequency is
        // set for a servo-treated motor; that exception reaches the caller.
        if (!CheckInputParameter(input))
        {
            return findSuitableResult;
        }

        // create progress reporter
        var progressReporter = new ProgressReporter(progress, cancelToken);

        // All filter arguments are null and the flag is false, so the provider picks the most
        // asymmetric load data without restrictions. The same loads feed both the product queries
        // and the dimensioning.
        var loads = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
            null, 
            null, 
            null, 
            null, 
            false);

        // Voltage data is derived from the selected motor series and the converter data provider.
        // It later limits the motor query and is passed on to the strategy.
        var motorVoltageData4SearchService = MotorVoltageDeterminator.CalculateMotorVoltageData4SearchService(
            input!.PortfolioAndDimSpecSettings!.MotorPortfolioSelectionSettings!.MotorSeries,
            input.AuxiliaryInterfaces!.ConverterDataProvider);

        // Without any voltage data no motor could qualify, so the search stops before any database
        // query and the empty result is returned.
        if (!motorVoltageData4SearchService.HasAnyVoltageData)
        {
            return findSuitableResult;
        }

        (var gearboxProducts, var motorsWithThermalParams, var brakes, var motorFcCombinations) = GatherRequiredProducts(
                input!.AuxiliaryInterfaces!.ConverterDataProvider?.GetConverterSeriesIdForCombination(),
                input.FilterAndSortingSettings!.ProductFilterSettings!,
                input.PortfolioAndDimSpecSettings!,
                loads!,
                motorVoltageData4SearchService,
                input.PortfolioAndDimSpecSettings!.DataToDetermineMotorVoltages!.StandardSupplySystem,
                progressReporter,
                cancelToken);

        // Cancellation is checked between the database stage and sorting. The exception is not
        // caught here, so the caller receives it instead of a partial result.
        cancelToken.ThrowIfCancellationRequested();
        (var shortlistedGearBoxProducts, var shortlistedMotorProducts) = SortProducts(
            gearboxProducts,
            motorsWithThermalParams,
            input.PortfolioAndDimSpecSettings!.MotorPortfolioSelectionSettings!,
            input.FilterAndSortingSettings!.SortingCriteria);

        // The tuple built here is ordered motors, gearboxes, brakes, combinations. This differs
        // from the order returned by GatherRequiredProducts, and DetermineGearedMotors reads it by
        // position.
        var gearedMotorOrDriveSystemDataSetsExtended = DetermineGearedMotors(
            input!,
            loads!,
            motorVoltageData4SearchService,
            (shortlistedMotorProducts, shortlistedGearBoxProducts, brakes, motorFcCombinations),
            progressReporter,
            cancelToken);

        // A second cancellation point follows the search, which is usually the longest stage.
        cancelToken.ThrowIfCancellationRequested();

        // If the strategy found nothing, the empty result created earlier, with its flags, is
        // returned unchanged.
        if (gearedMotorOrDriveSystemDataSetsExtended.Count > 0)
        {
            findSuitableResult =
                FinalizeResultList(
                    input!.PortfolioAndDimSpecSettings!.MotorPortfolioSelectionSettings!,
                    input.FilterAndSortingSettings!.SortingCriteria,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications!.GearLubricantType,
                    gearedMotorOrDriveSystemDataSetsExtended,
                    contextFlags);
        }


        // Reached only on normal completion; early returns and cancellation exceptions leave the
        // reporter without a ready signal.
        progressReporter.ReportReady();

        return findSuitableResult;
    }

    /// <summary>
    /// Extends the system data with combination data from combination inner model.
    /// </summary>
    /// <param name="gearedMotorOrDriveSystemDataWithDetails">The gearedmotor set.</param>
    /// <param name="fcSeriesId">The fc series identifier.</param>
    /// <param name="gearLubricant">The gear lubricant.</param>
    private GearedMotorOrDriveSystemData ExtendWithMotorGearBoxCombinationData(
        GearedMotorOrDriveSystemData gearedMotorOrDriveSystemDataWithDetails,
        int fcSeriesId,
        GearLubricant? gearLubricant)
    {
        // The systemic lookup is keyed by the motor's base-type order number and short options,
        // the gearbox id and ratio, the converter series, the motor's reference voltage and the
        // lubricant.
        var data = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(
                    gearedMotorOrDriveSystemDataWithDetails.MotorCompleteDimensioningData.ProductData.DataId.GetBaseTypeOrderNumber(), 
                    gearedMotorOrDriveSystemDataWithDetails.MotorCompleteDimensioningData.ProductData.DataId.GetBaseTypeShortOptions(),
                    gearedMotorOrDriveSystemDataWithDetails.GearBoxData.Id, 
                    gearedMotorOrDriveSystemDataWithDetails.GearBoxData.Ratio, 
                    fcSeriesId, 
                    gearedMotorOrDriveSystemDataWithDetails.MotorCompleteDimensioningData.ProductData.OperationalData.ReferenceVoltage!.Value,
                    gearLubricant);

        // Item1 is the systemic data for the DC bus input side and Item2 is the data at the
        // gearbox output.
        var systemicDataAtGearboxForDCBusInput = data.Item1;
        var systemicDataAtGearboxOutput = data.Item2;

        // A new set is built only when input-side data exists; it wraps both parts and passes null
        // as the third argument. Otherwise the set comes back unchanged, and the caller's
        // SystemicData check decides whether it stays.
        if (systemicDataAtGearboxForDCBusInput != null)
        {
            return new GearedMotorOrDriveSystemData(gearedMotorOrDriveSystemDataWithDetails, new SystemicData(systemicDataAtGearboxForDCBusInput, systemicDataAtGearboxOutput, null));
        }

        return gearedMotorOrDriveSystemDataWithDetails;
    }

    /// <summary>
    /// Check if control mode missing and also at same time no voltage spec is set
    /// </summary>
    private static bool AreAnyDimSpecsMissing(AuxiliaryInterfaces? interfaces, MotorDimensioningSpecifications? motorDimSpecs)
    {
        // The whole decision rests on the control mode check. Either argument may be null, and the
        // same check is used both for the context flag and for validation.
        return CommonFunctions.IsControlModeInputMissingOrInvalid(interfaces?.AxisData, motorDimSpecs?.SelectedControlMode);
    }

    /// <summary>
    /// Checks the input parameter and logs an error if mandatory arguments are missing.
    /// </summary>
    /// <param name="input">The input.</param>
    private static bool CheckInputParameter([NotNullWhen(true)] FindSuitableGearedMotorsInput? input)
    {
        // NotNullWhen(true) tells the compiler that input is non-null whenever this returns true,
        // which is why Execute can dereference input afterwards.
        if (input == null)
        {
            return false;
        }

        // LoadRelatedData itself is dereferenced without a null check; only its LoadDataProvider
        // is tested here.
        if (input.LoadRelatedData.LoadDataProvider == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings == null)
        {
            return false;
        }

        if (input.AuxiliaryInterfaces == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings is null)
        {
            return false;
        }

        // Unlike the other checks, missing ambient conditions throw instead of returning false, so
        // this case escapes Execute as an exception.
        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions is null)
        {
            throw new ArgumentException(nameof(input));
        }

        if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications is null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings!.GearedSpecificDimSpecs is null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages is null)
        {
            return false;
        }

        // The frequency selection is null whenever PoleSpeedFrequency is null, and that null
        // drives the rule in CheckMotorFrequencySelection.
        var motorFrequencySelection = input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.PoleSpeedFrequency?.GetMotorFrequencySelection();

        if (!CheckMotorFrequencySelection(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings!.MotorSolution, motorFrequencySelection))
        {
            return false;
        }

        // A null motor series list and an empty one both fail, because no series means there is
        // nothing to query.
        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries is null || !input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries.Any())
        {
            return false;
        }

        // This repeats the check that Execute already ran for the context flag, so missing dim
        // specs both set the flag and stop the search.
        if (AreAnyDimSpecsMissing(input.AuxiliaryInterfaces, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks the motor frequency selection.
    /// </summary>
    /// <param name="motorFrequencySelection">The motor frequency selection.</param>
    /// <exception cref="System.ArgumentException">
    /// Invalid Combination: DimSpecs.MotorDimensioningSpecifications.PoleSpeedFrequency not NULL for servo/spindle motor
    /// </exception>
    private static bool CheckMotorFrequencySelection(MotorSolution motorSolution, long? motorFrequencySelection)
    {
        // A servo-treated motor solution that has a frequency selection set throws. A
        // servo-treated solution without a frequency passes this check and reaches the final true.
        if (motorFrequencySelection.HasValue && motorSolution.IsTreatedAsServo())
        {
            throw new ArgumentException("Invalid Combination: DimSpecs.MotorDimensioningSpecifications.PoleSpeedFrequency not NULL for servo/spindle motor");
        }

        // MainsMotorAtConverter requires a frequency selection, so a missing one returns false.
        // Any other solution without a frequency still returns true.
        if (!motorFrequencySelection.HasValue && motorSolution == MotorSolution.MainsMotorAtConverter)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gather gearbox products, motor products and respective thermal parameters
    /// </summary>
    /// <param name="productFilters"> Input from UI</param>
    /// <param name="portfolioAndDimSpecSettings">Input from UI</param>
    /// <param name="loads">loads (caculated for all stages but most asymmetric time slot chosen)</param>
    /// <param name="progressReporter">progress reporter</param>
    /// <param name="cancelToken">cancelation token</param>
    private (
        IReadOnlyList<GearBoxProductData>,
        IReadOnlyList<MotorProductDataWithThermalParameter>,
        IReadOnlyList<MechanicalBrakeProductData>,
        IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>>
        )
        GatherRequiredProducts(
         int? selectedFcSeriesId,
         ProductFilterSettings productFilters,
         PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
         AllLoadsAtStage loads,
         MotorVoltageData4SearchServices motorVoltageHelper,
         StandardSupplySystem standardSupplySystem,
         ProgressReporter progressReporter,
         CancellationToken cancelToken)
    {
        // progress 
        progressReporter.StepForwardBy(1);

        #region query gearbox
        // The distinct gearbox series are needed to turn the general product filter into a
        // gearbox-specific filter.
        var gearboxProductSeries = DbAdapterForMotor.GetDistinctGearboxSeriesInformation();

        cancelToken.ThrowIfCancellationRequested();

        var productFilterSettingsGearbox = CommonFunctions.DetermineGearboxFilterSettings(productFilters, gearboxProductSeries);

        // Motor and geared-specific dim specs are combined here for the product queries.
        // DetermineGearedMotors builds the same combination again for the strategy.
        var gearedDimensioningSpecifications = new GearedDimensioningSpecifications(
            portfolioAndDimSpecSettings.MotorDimensioningSpecifications, 
            portfolioAndDimSpecSettings.GearedSpecificDimSpecs);

        // query from db gearbox products
        var gearboxProducts = GearBoxQueryHelper.QueryGearboxProducts(
            DbAdapterForMotor,
            productFilterSettingsGearbox,
            gearedDimensioningSpecifications,
            loads,
            portfolioAndDimSpecSettings.MotorPortfolioSelectionSettings);
        

        // progress 
        progressReporter.StepForwardBy(5);
        #endregion

        #region query motor

        // The motor query below is restricted to article numbers that match the gearboxes found
        // above, so the gearbox query has to run first.
        var matchingMotorDataIdsForGearboxes = GearedMotorMatches.DetermineMatchingArtnums(gearboxProducts);

        var motorProducts = GearedMotorQueryHelper.DeterminePossibleMotorProducts(
            DbAdapterForMotor,
            motorVoltageHelper.GetMotorVoltageInformation(),
            productFilters,
            gearedDimensioningSpecifications,
            portfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            standardSupplySystem,
            loads,
            cancelToken,
            matchingMotorDataIdsForGearboxes);

        // The efficiency class filter runs before the thermal lookup, so thermal parameters are
        // fetched only for the motors that remain.
        motorProducts = CommonFunctions.ApplyEfficiencyClassFilter(portfolioAndDimSpecSettings.MotorDimensioningSpecifications.EfficiencyClass, motorProducts);

        //  Step 3: select thermal parameters of relevant motors
        var motorsWithThermalParams = GearedMotorQueryHelper.GetThermalParameterForMotors(
            DbAdapterForMotor,
            motorProducts);

        //  progress
        progressReporter.StepForwardBy(5);

        #endregion

        #region query brake

        // The list stays empty unless brakes are needed. A null BrakeRequired counts as No, and
        // any other value loads every mechanical brake.
        IReadOnlyList<MechanicalBrakeProductData> brakes = new List<MechanicalBrakeProductData>();

        if (portfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault(BrakeRequired.No) != BrakeRequired.No)
        {
            brakes = DbAdapterForMotor.GetAllMechanicalBrakes();
        }
        

        #endregion

        // A missing converter series id becomes -1, which GatherConverterInfos treats as no series
        // and answers with an empty dictionary.
        var motorFcCombinations = GatherConverterInfos(
            selectedFcSeriesId ?? -1,
        motorsWithThermalParams, 
        motorVoltageHelper, 
        progressReporter);

        // The returned order is gearboxes, motors, brakes, combinations; Execute deconstructs it
        // in that order.
        return (gearboxProducts, motorsWithThermalParams, brakes, motorFcCombinations);
    }

    /// <summary>
    /// Gather converter info (or assumed converter info) for reducning combinationData len
    /// </summary>
    private IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> GatherConverterInfos(
        int selectedOrAssumedFcSeriesId,
        IReadOnlyList<MotorProductDataWithThermalParameter> motorProductsWithThermalParams,
        MotorVoltageData4SearchServices motorVoltageHelper, 
        ProgressReporter progressReporter)
    {
        // The dictionary stays empty when no converter series is known, so the strategy receives
        // an empty combination map instead of null.
        IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> motorFcCombinations = new Dictionary<int, List<MotorFreqConvCombinationData>>();

        if (selectedOrAssumedFcSeriesId != -1)
        {
            // With a real series id, combinations are read from the system-constraint adapter for
            // the given motors and grouped by an integer key.
            motorFcCombinations = GearedMotorQueryHelper.GetSystemCombinations4EachMotorSeries(
                DbAdapterForSysConstr, selectedOrAssumedFcSeriesId, motorProductsWithThermalParams);
        }
        
        return motorFcCombinations;
    }

    /// <summary>
    /// Sorting of products
    /// </summary>
    /// <param name="gearBoxes">Gearbox products</param>
    /// <param name="motorsWithThermalParams">Motor products with thermal parameters</param>
    /// <param name="portfolioSettings">Portfolio industrie settings from UI</param>
    /// <param name="sortingCriteria">Sorting criteria from UI</param>
    /// <returns></returns>
    private (IReadOnlyList<GearBoxProductData>, IReadOnlyList<MotorProductDataWithThermalParameter>) SortProducts(
        IReadOnlyList<GearBoxProductData> gearBoxes,
        IReadOnlyList<MotorProductDataWithThermalParameter> motorsWithThermalParams,
        MotorPortfolioSelectionSettings portfolioSettings, 
        SortingCriteria sortingCriteria)
    {
        // Sort the list to SZ logic
        var shortlistedGearBoxProducts = gearBoxes.OrderBy(gb => gb.GeneralData.SizeIndex?.Value)
            .ThenBy(gb => gb.MechanicalData.Stages)
            .ThenBy(gb => gb.MechanicalData.Ratio)
            .ThenBy(gb => gb.MechanicalData.OutputTorqueContinuous!.Value)
            .ToList();

        // Gearboxes above are ordered by size index, then stages, ratio and continuous output
        // torque. Motors instead go through the portfolio-dependent sorter with the caller's
        // sorting criteria, and the result is materialized into a list.
        IReadOnlyList <MotorProductDataWithThermalParameter> shortlistedMotorProducts = MotorListSortFactory
            .BuildMotorListSort(portfolioSettings, false)
            .Sort(sortingCriteria, motorsWithThermalParams)
            .ToList();

        // Both lists are returned in their sorted order, and the strategy receives them in that
        // order.
        return (shortlistedGearBoxProducts, shortlistedMotorProducts);
    }

    /// <summary>
    /// Falls Suchprozess fehlgeschlafen, muss auch ein leere Liste zurueckgegeben werden.
    /// </summary>
    private IReadOnlyList<GearedMotorOrDriveSystemData> DetermineGearedMotors(
        FindSuitableGearedMotorsInput input,
        AllLoadsAtStage loadsOnGearboxOutput,
        MotorVoltageData4SearchServices motorVoltageHelper,
        (IReadOnlyList<MotorProductDataWithThermalParameter>, IReadOnlyList<GearBoxProductData>, IReadOnlyList<MechanicalBrakeProductData>, IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>>) productsTuple,
        ProgressReporter progressReporter,
        CancellationToken cancelToken)
    {
        // The gearbox check is built from the geared dim specs, the portfolio settings and the
        // load provider, and is handed to the strategy.
        var gearboxChecks = GearboxChecksFactory.GetGearboxCheck(
            input.PortfolioAndDimSpecSettings!.GearedSpecificDimSpecs,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            input.LoadRelatedData.LoadDataProvider!);

        // filter applicator for find
        var filterApplicator = new FilterApplicator4Find(input.FilterAndSortingSettings!.ProductFilterSettings!);

        // SpeedUtilizationDependencies
        var gearboxSpeedUtilizationDependencies = new SpeedUtilizationDependencies(
            SystemicDataAtGearboxProvider,
            DbAdapterForMotorSeries,
            DbAdapterForMotor,
            SpeedUtilizationFactory,
            input.AuxiliaryInterfaces!.PowerCableInfoProvider);


        // The strategy depends on the optimal-ratio-only flag and on whether at least one load
        // exists. Null loads count as having no load.
        var gearedMotorDimensionStrategy = GearedMotorDimensioningStrategyFactory.CreateStrategy(
            input!.FilterAndSortingSettings!.OptimalRatioOnly,
            loadsOnGearboxOutput?.HasAtLeastOneLoad() ?? false,
            gearboxChecks,
            filterApplicator,
            HydraCalculator,
            gearboxSpeedUtilizationDependencies);

        // The same combined specs as in GatherRequiredProducts, rebuilt here for the strategy
        // call.
        var geardDimensioningSpecifications = new GearedDimensioningSpecifications(
            input!.PortfolioAndDimSpecSettings!.MotorDimensioningSpecifications,
            input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs);

        // Only BrakeRequired.Yes counts as a motor brake here, and null falls back to the enum's
        // default value. The brake query above, by contrast, loads brakes for any value other than
        // No.
        var hasMotorBrake = geardDimensioningSpecifications.MotorDimSpecs.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

        // Items 1 and 2 of the tuple are motors and gearboxes, matching the order Execute used.
        // The strategy's result is returned as it is.
        return gearedMotorDimensionStrategy.DetermineGearedMotors(
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings!,
            geardDimensioningSpecifications,
            input.FilterAndSortingSettings!.ProductFilterSettings!,
            loadsOnGearboxOutput!,
            productsTuple.Item1,
            motorVoltageHelper,
            productsTuple.Item2,
            productsTuple.Item3,
            productsTuple.Item4,
            HydraCalculator,
            input.LoadRelatedData.LoadDataProvider!.IsMechanicalSystemAvailableForMechanicalBrake,
            hasMotorBrake,
            input.PortfolioAndDimSpecSettings!.DataToDetermineMotorVoltages!.StandardSupplySystem,
            progressReporter,
            cancelToken,
            MotorCurveDataProvider,
            DeraterFactoryProvider,
            MotorDimSpecChecks4FindSuitable,
            GearboxDimSpecChecks4FindSuitable,
            input.AuxiliaryInterfaces!.ConverterDataProvider!,
            input.AuxiliaryInterfaces!.CheckMotorConverterCombination!,
            input.AuxiliaryInterfaces!.AxisData,
            100);
    }

    /// <summary>
    /// Extends the found sets with systemic data, sorts them with the same portfolio-dependent
    /// sorter used for motors and keeps at most the first 50.
    /// </summary>
    private FindSuitableGearedMotorsResult FinalizeResultList(
        MotorPortfolioSelectionSettings motorPortfolioSettings,
        SortingCriteria sortingCriteria,
        GearLubricant? gearLubricant,
        IReadOnlyList<GearedMotorOrDriveSystemData> gearedMotorOrDriveSystemDataSets,
        ContextFlagsForFindSuitableServices contextFlags)
    {
        // limit to 50 sets (see SZ-Bestandscode)
        var resultSizeLimit = 50;

        // AdditionalCalculationsForGearedMotors
        var gearedMotorCombinationsWithDetails =
            ExtendListWithMotorGearBoxCombinationData(motorPortfolioSettings, gearedMotorOrDriveSystemDataSets, gearLubricant);

        #region final sorting
        // Sorting happens after the extension, because the extension can drop sets and replaces
        // others with new instances.
        var result = MotorListSortFactory
            .BuildMotorListSort(motorPortfolioSettings, false)
            .Sort(sortingCriteria, gearedMotorCombinationsWithDetails).ToList();

        // The limit is capped at the list size: 73 sets keep the first 50, while 12 sets keep all
        // 12.
        result = result.GetRange(0, Math.Min(resultSizeLimit, result.Count));
        #endregion

        return new FindSuitableGearedMotorsResult(result, contextFlags);
    }

    /// <summary>
    /// For portfolios flagged as planetary direct gearbox motors with systemic data, each set is
    /// extended and kept only if systemic data was found. Sets from any other portfolio are passed
    /// through unchanged.
    /// </summary>
    private List<GearedMotorOrDriveSystemData> ExtendListWithMotorGearBoxCombinationData(
        MotorPortfolioSelectionSettings motorPortfolioSettings, 
        IReadOnlyList<GearedMotorOrDriveSystemData> gearedMotorOrDriveSystemDataSets,
        GearLubricant? gearLubricant)
    {
        // The capacity is set to the input size, which is the largest the output can become, since
        // sets are only kept or dropped.
        var additionalGearedMotorData = new List<GearedMotorOrDriveSystemData>(gearedMotorOrDriveSystemDataSets.Count);
        foreach (var gearedMotorSet in gearedMotorOrDriveSystemDataSets)
        {
            // The portfolio flag is the same for every set, so in any one call either all sets
            // take the extension path or none do.
            if (motorPortfolioSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData)
            {
                // The converter series comes from each set's assumed converter info, not from the
                // converter series selected in the input.
                var converterSeriesId = gearedMotorSet.AssumedFcSeriesInfo.SeriesId;
                var gearedMotorSetExtendedWithCombinationData = ExtendWithMotorGearBoxCombinationData(gearedMotorSet, converterSeriesId, gearLubricant);

                // Add only if combination is ok
                if (gearedMotorSetExtendedWithCombinationData.SystemicData is not null)
                {
                    additionalGearedMotorData.Add(gearedMotorSetExtendedWithCombinationData);
                }
            }
            else
            {
                // Sets from other portfolios are kept as they are, without any systemic lookup.
                additionalGearedMotorData.Add(gearedMotorSet);
            }
        }

        return additionalGearedMotorData;
    }
}
