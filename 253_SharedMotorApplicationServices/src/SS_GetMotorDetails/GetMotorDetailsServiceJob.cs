/*
 * Turns a motor identified in the input into full dimensioning details and returns them as a
 * GetMotorDetailsResult. Execute runs fixed steps in order: it validates the input, determines
 * voltage information, extracts configuration consequences, fetches the products in
 * GatherRequiredProducts, runs load-based calculations in CalculateMotorDetails and
 * CalculateMotorData, then adds integrated component data. A product that is not found, or that
 * has no operational data, stops the flow early with a reduced result built from product data
 * alone, using NaN or null values and Irrelevant statuses. Invalid input returns an empty default
 * result, but missing ambient conditions, or a missing configuration provider while configuration
 * is used, throws instead. Cancellation is checked between the main steps.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Axis.DomainModel;
using Shared.Motor.ApplicationServices.Common;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDetails;

/// <summary>
/// Keeps only the dependencies injected through the constructor and holds no per-call state, so
/// each Execute call works only from its own arguments.
/// </summary>
public class GetMotorDetailsServiceJob : ServiceJobExBase<GetMotorDetailsInput, GetMotorDetailsResult>
{
    #region private properties

    /// <summary>
    /// Motor database access, used for the main product lookup, alternative motors,
    /// supply-fluctuation products, current maps, mechanical brakes, encoder safety checks and
    /// integrated components.
    /// </summary>
    private readonly IDBAdapterForMotors _dbAdapterForMotor;
    /// <summary>
    /// Used only to ask whether current calculation is allowed for the product's motor series.
    /// </summary>
    private readonly IDBAdapterForMotorSeries _dbAdapterForMotorSeries;
    /// <summary>
    /// System-constraint access, used for the successor product check, motor/converter combination
    /// constraints and configured motor/converter option combinations.
    /// </summary>
    private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;

    /// <summary>
    /// The derater factory provider and the curve data provider are used both in CalculateMotorData
    /// and by the IntegratedComponentsHelper built in Execute.
    /// </summary>
    private IDeraterFactoryProvider DeraterFactoryProvider { get; }
    private IMotorCurveDataProvider MotorCurveDataProvider { get; }
    private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
    private ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

    /// <summary>
    /// Passed unchanged into CalculateMotorInput as the dimensioning specification checks for the
    /// calculation.
    /// </summary>
    public IMotorDimSpecChecks MotorDimSpecChecks { get; }

    #endregion

    /// <summary>
    /// Stores each dependency as given, with no null checks, so a missing dependency only fails
    /// when the step that uses it runs.
    /// </summary>
    public GetMotorDetailsServiceJob(
        IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForMotors dbAdapterForMotor,
        IDBAdapterForMotorSeries dbAdapterForMotorSeries,
        IDBAdapterForSysConstr dbAdapterForSysConstr,
        IDeraterFactoryProvider deraterFactoryProvider,
        IMotorCurveDataProvider motorCurveDataProvider,
        IMotorDimSpecChecks motorDimSpecChecks,
        IMotorVoltageDeterminator motorVoltageDeterminator,
        ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
        : base(serviceInfrastructure)
    {
        _dbAdapterForMotor = dbAdapterForMotor;
        _dbAdapterForMotorSeries = dbAdapterForMotorSeries;
        _dbAdapterForSysConstr = dbAdapterForSysConstr;

        DeraterFactoryProvider = deraterFactoryProvider;
        MotorCurveDataProvider = motorCurveDataProvider;
        MotorDimSpecChecks = motorDimSpecChecks;
        MotorVoltageDeterminator = motorVoltageDeterminator;
        SpeedUtilizationFactory = speedUtilizationFactory;
    }

    #region public methods

    /// <summary>
    /// Returns an empty GetMotorDetailsResult when CheckInputParameters rejects the input, a
    /// reduced result when the product or its operational data is missing, and otherwise a full
    /// result built from the calculated dimensioning data.
    /// </summary>
    public override GetMotorDetailsResult Execute(
        GetMotorDetailsInput input,
        CancelableProgress<int> progress,
        System.Threading.CancellationToken cancelToken)
    {
        // The same constant value is reported at the start and at the end, so progress does not
        // advance between the two reports.
        const double currentProgress = 1d;
        progress?.Report(((int)currentProgress), cancelToken);

        // Stays the empty default result when the input check fails, and is then returned
        // unchanged after the final progress report.
        var serviceResult = new GetMotorDetailsResult();

        // False here skips all work; missing ambient conditions, or a missing configuration
        // provider while configuration is used, throw inside the check instead of returning false.
        if (CheckInputParameters(input))
        {
            // Determined before any lookup so that every early-exit result can also carry the
            // successor flag; a missing configuration provider passes a null order number through
            // the null-conditional chain.
            var hasSuccessorProduct = SuccessorProductHelper.HasSuccessorProduct(_dbAdapterForSysConstr, input.ConfigurationRelatedData?.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber);

            // Step 1: Voltage handling
            var motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(
                input.MotorProductDataId.MotorBaseTypeId,
                input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);
            // With no voltage information the motor cannot be looked up, so the result is marked
            // as not available in the database.
            if (motorVoltageInfo == null)
            {
                return new GetMotorDetailsResult(input.MotorProductDataId, productAvailableInDatabase: false, hasSuccessorProduct);
            }

            // Step 2: Config consequences extraction
            var motorConsequences = GetMotorConfigurationConsequences(
                input.ConfigurationRelatedData.MotorConfigurationResultsProvider, cancelToken);
            // The consequences come from the configuration provider, which may be null when
            // configuration is not used; in that case the extraction receives a null dictionary.
            cancelToken.ThrowIfCancellationRequested();

            // Step 3: Fetch all required products
            var requiredProductsTuple = GatherRequiredProducts(
                input, cancelToken, motorVoltageInfo, motorConsequences);

            // Derived again here from the fetched product's converter series; when no product was
            // found the series id is null, and the resulting voltage data still goes into the
            // not-available result.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                requiredProductsTuple.motorProductData?.OperationalData?.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // Handle not-found product cases early
            if (HandleNotAvailableProduct(input, requiredProductsTuple.motorProductData,
                                          motorVoltageData, hasSuccessorProduct, out var earlyResult))
            {
                // Product not found, or found without operational data; the early result already
                // carries the voltage data and the successor flag.
                return earlyResult;
            }

            // Checked before the load calculations, which are the most expensive step.
            cancelToken.ThrowIfCancellationRequested();

            // Step 4: Calculations with loads
            var detailsTuple = CalculateMotorDetails(
                input, requiredProductsTuple, motorConsequences, motorVoltageData, cancelToken);

            // Checked again before the integrated component lookup, which queries the database.
            cancelToken.ThrowIfCancellationRequested();

            // Step 5: Integration + final result assembly
            var currentOrderNumber = OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(
                requiredProductsTuple.motorProductData.OrderNumberAndShortOptionsMerged);

            // When configuration is used, the configured primary order number replaces the catalog
            // order number, both in the integrated component lookup and in the returned result.
            if (input.ConfigurationRelatedData.UseConfiguration)
            {
                currentOrderNumber = input.ConfigurationRelatedData.MotorConfigurationResultsProvider.MotorPrimaryOrderNumber;
            }

            // Compares the two order-number collections in the input with EqualsIgnoreOrder; only
            // the outcome of that comparison is stored in the result.
            var isLoadDistributionSuitable = input.LoadDistributionMotorOrderNumbers.Item1.EqualsIgnoreOrder(
                input.LoadDistributionMotorOrderNumbers.Item2);

            var loadDistributionType = input.LoadDistributionType;

            // Built per call with this call's cancellation token; the speed limit it receives is
            // the largest x value of the adjusted maximum curve.
            var integratedComponentsHelper = new IntegratedComponentsHelper(_dbAdapterForMotor, MotorCurveDataProvider, DeraterFactoryProvider, cancelToken);
            var integratedComponentsData = integratedComponentsHelper.GetIntegratedComponentsData(
                currentOrderNumber, MotorVoltageDeterminator,
                input.AuxiliaryInterfaces.ConverterDataProvider,
                input.MotorProductDataId.MotorConnection,
                input.PortfolioAndDimSpecSettings,
                detailsTuple.completeDimData.AdjustedData.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxX());

            // Full result; compared with the missing-operational-data result, it carries
            // calculated catalog and dimensioning data, configuration changes, the computed
            // load-distribution values, integrated component data and regenerative powers, and its
            // eighth argument is true instead of false.
            serviceResult = new GetMotorDetailsResult(
                detailsTuple.completeDimData.ProductData?.DataId,
                currentOrderNumber,
                detailsTuple.completeDimData.ProductData?.BasicData.SeriesName,
                motorVoltageData,
                detailsTuple.catalogDataForSelection,
                detailsTuple.completeDimData,
                detailsTuple.selectedOptionVectorControlled,
                true,
                hasSuccessorProduct,
                true,
                detailsTuple.configChanges,
                isLoadDistributionSuitable,
                loadDistributionType,
                integratedComponentsData,
                detailsTuple.regenerativePowers);
        }

        // Second report of the same value, made on every path that reaches here, including
        // rejected input.
        progress?.Report(((int)currentProgress), cancelToken);

        return serviceResult;
    }

    /// <summary>
    /// Returns the main product, an alternative product, a product for supply-fluctuation curves
    /// and two brakes; a null element means it was not fetched. A missing product gives five nulls,
    /// and missing operational data gives only the first element, so that HandleNotAvailableProduct
    /// can stop Execute before CalculateMotorDetails reads OperationalData.
    /// </summary>
    private (MotorProductData motorProductData,
             MotorProductData alternativeMotorProductData,
             MotorProductData motorProductDataForCurves,
             MechanicalBrakeProductData mechanicalBrake,
             MechanicalBrakeProductData mechanicalBrakeForScope)
        GatherRequiredProducts(
            GetMotorDetailsInput input,
            System.Threading.CancellationToken cancelToken,
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            MotorConfigurationConsequences motorConsequences)
    {
        // Lookup by the requested id, voltage information, dimensioning specifications, motor
        // solution and standard supply system.
        var motorProductData = MotorQueryHelper.FetchMotorProduct(
            _dbAdapterForMotor,
            input.MotorProductDataId,
            motorVoltageInfo,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
            input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
            cancelToken);

        if (motorProductData == null)
        {
            return (null, null, null, null, null);
        }

        if (!motorProductData.IsOperationalDataAvailable)
        {
            return (motorProductData, null, null, null, null);
        }

        // Needed here for the terminal voltage, the frequency converter series and the fluctuation
        // flag used by the lookups below.
        var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
            motorProductData.OperationalData.FreqConvSeriesId,
            input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

        MotorProductData alternativeMotorProductData = null;
        // An alternative motor is fetched only for superconducting-performance types that name an
        // OptimizedFor value; the frequency is truncated by the int cast, so 50.0 becomes 50.
        if (motorProductData.BasicData.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.PerformanceSuperconductingMotor))
        {
            if (motorProductData.OperationalData.OptimizedFor.HasValue)
            {
                alternativeMotorProductData = _dbAdapterForMotor.GetAlternativeMotor(
                    motorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorProductData.DataId.GetBaseTypeShortOptions(),
                    (int)motorProductData.OperationalData.Frequency.Value,
                    motorVoltageData.MotorTerminalVoltage,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                    motorProductData.OperationalData.OptimizedFor.Value);
            }
        }

        MotorProductData motorProductDataForCurves = null;
        // With supply fluctuations, a second product is fetched at the fluctuation voltage so its
        // curves can be used; without them this stays null and CalculateMotorData skips it.
        if (motorVoltageData.HasSupplyFluctuations)
        {
            motorProductDataForCurves = FetchMotorProductData(
                input,
                motorVoltageData.VoltageForCurveWithFluctuations,
                motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                cancelToken);
        }

        // The required brake is determined from the configuration consequences or, depending on
        // whether configuration is used, from the BrakeRequired specification.
        var mechanicalBrake = MechanicalBrakesHelper.GetRequiredMechanicalBrake(
            _dbAdapterForMotor,
            motorConsequences,
            input.ConfigurationRelatedData.UseConfiguration,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
            motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
            motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);

        MechanicalBrakeProductData mechanicalBrakeStandard = null;
        // A standard brake is fetched only when configuration is used and the consequences name a
        // non-empty brake id; it fills the mechanicalBrakeForScope slot of the returned tuple.
        if (input.ConfigurationRelatedData.UseConfiguration && !string.IsNullOrEmpty(motorConsequences.BrakeId))
        {
            mechanicalBrakeStandard = MechanicalBrakesHelper.GetMechanicalBrakeStandard(
                _dbAdapterForMotor,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);
        }

        return (motorProductData, alternativeMotorProductData, motorProductDataForCurves, mechanicalBrake, mechanicalBrakeStandard);
    }

    /// <summary>
    /// Queries a motor at a given voltage and converter series. Motor solutions whose mapped type
    /// identifies motors by connection also pass the requested connection and the standard supply
    /// system; other solutions use the shorter overload without them.
    /// </summary>
    private MotorProductData FetchMotorProductData(
        GetMotorDetailsInput input,
        double voltageForOperationalDataAndCurves,
        int? selectedOrAssumedConverterSeriesId,
        System.Threading.CancellationToken cancelToken)
    {
        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution.MapToType().IdentifyByConnection())
        {
            return _dbAdapterForMotor.GetMotorByConditions(
               input.MotorProductDataId.MotorBaseTypeId,
               voltageForOperationalDataAndCurves,
               input.MotorProductDataId.MotorConnection,
               selectedOrAssumedConverterSeriesId,
               input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
               input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
               input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
               cancelToken);
        }

        return _dbAdapterForMotor.GetMotorByConditions(
            input.MotorProductDataId.MotorBaseTypeId,
            voltageForOperationalDataAndCurves,
            selectedOrAssumedConverterSeriesId,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
            cancelToken);
    }

    /// <summary>
    /// A null provider or a null configuration result passes a null dictionary to the extraction.
    /// </summary>
    private static MotorConfigurationConsequences GetMotorConfigurationConsequences(IMotorConfigurationResultsProvider motorConfigResultsProvider, System.Threading.CancellationToken cancelToken)
    {
        return ExtractMotorConfigurationConsequences.ExtractConsequences(motorConfigResultsProvider?.GetConfigurationResult(cancelToken)?.PrimaryConsequenceDictionary);
    }

    /// <summary>
    /// Returns true with a finished result when the product is null or has no operational data;
    /// otherwise returns false with a placeholder result that Execute does not use.
    /// </summary>
    private bool HandleNotAvailableProduct(
        GetMotorDetailsInput input,
        MotorProductData motorProductData,
        MotorVoltageData motorVoltageData,
        bool hasSuccessorProduct,
        out GetMotorDetailsResult serviceResult)
    {
        if (motorProductData == null)
        {
            serviceResult = new GetMotorDetailsResult(input.MotorProductDataId, productAvailableInDatabase: false, hasSuccessorProduct);
            return true;
        }

        if (!motorProductData.IsOperationalDataAvailable)
        {
            // Uses the product-only catalog overload, because there are no operational values to
            // report.
            var catalogData = GetCatalogData(motorProductData);
            // The order number is rebuilt from the base-type order number and its short options
            // split into parts, rather than taken from the merged order number.
            var orderNumberOperations = new OrderNumberOperations(motorProductData.DataId.GetBaseTypeOrderNumber(), OrderNumberOperations.SplitShortOptions(motorProductData.DataId.GetBaseTypeShortOptions()));
            // The placeholder dimensioning data has null adjusted data, so it must not be passed
            // to the catalog overload that reads adjusted currents.
            var motorCompleteDimensioningData = GetMotorCompleteDimensioningDataFromProductData(motorProductData);
            var currentSeriesName = motorCompleteDimensioningData.ProductData.BasicData.SeriesName;

            // Reduced result: no configuration changes, load distribution marked suitable, the
            // default load distribution type, integrated component data with both parts null, and
            // no regenerative powers.
            serviceResult = new GetMotorDetailsResult(
                motorProductData.DataId,
                orderNumberOperations.GetOrderNumberWithShortOptionsAsString(),
                currentSeriesName,
                motorVoltageData,
                catalogData,
                motorCompleteDimensioningData,
                false,
                false,
                hasSuccessorProduct,
                true,
                null,
                true,
                default(LoadDistributionType),
                new IntegratedComponentsData(null, null),
                null);
            return true;
        }

        serviceResult = new GetMotorDetailsResult();
        return false;
    }

    /// <summary>
    /// Requires a product with operational data, because the rated torque and rated speed are read
    /// through .Value without checks; Execute guarantees this by calling HandleNotAvailableProduct
    /// first.
    /// </summary>
    private (MotorCompleteDimensioningData completeDimData, CatalogData catalogDataForSelection, bool selectedOptionVectorControlled, MotorConfigChanges configChanges, MotorRegenerativePowers regenerativePowers)
      CalculateMotorDetails(
        GetMotorDetailsInput input,
        (MotorProductData motorProductData, MotorProductData alternativeMotorProductData, MotorProductData motorProductDataForCurves, MechanicalBrakeProductData mechanicalBrake, MechanicalBrakeProductData mechanicalBrakeForScope) requiredProductsTuple,
        MotorConfigurationConsequences motorConsequences,
        MotorVoltageData motorVoltageData,
        System.Threading.CancellationToken cancelToken)
    {
        // The loads are taken as the most asymmetric load data at the motor's rated torque and
        // speed, with no gearbox or adapter and with gearbox thermal losses not suppressed.
        var loads = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
            requiredProductsTuple.motorProductData.OperationalData.RatedTorque.Value,
            requiredProductsTuple.motorProductData.OperationalData.RatedSpeed.Value,
            gearboxData: null,
            adapterData: null,
            suppressGearboxThermalLosses: false);

        // The same load data feeds the motor calculation here and the regenerative power
        // calculation below, so both use one load basis.
        var completeDimData = CalculateMotorData(input, loads, motorVoltageData, requiredProductsTuple, motorConsequences, cancelToken);
        // Catalog data is built from the calculated data, so the adjusted currents and the
        // curve-based maximum torque are reflected in it.
        var catalogDataForSelection = GetCatalogData(completeDimData);

        // Flags whether speed is limited because of vector control, based on the axis data and the
        // selected control mode.
        var selectedOptionVectorControlled = SimpleChecks.IsSpeedLimitedDueToVectorControl(
            input.AuxiliaryInterfaces.AxisData,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.SelectedControlMode);

        MotorConfigChanges configChanges = null;
        // Configuration changes are determined only when configuration is used; otherwise the
        // result carries null.
        if (input.ConfigurationRelatedData.UseConfiguration)
        {
            configChanges = MotorConfigChangesDeterminator.DetermineConfigChanges(
                requiredProductsTuple.motorProductData,
                requiredProductsTuple.mechanicalBrake,
                requiredProductsTuple.mechanicalBrakeForScope,
                motorConsequences);
        }

        var regenerativePowers = CommonFunctions.GetMotorRegenerativePowers(
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            input.ConfigurationRelatedData.UseConfiguration,
            requiredProductsTuple.motorProductData,
            loads);

        return (completeDimData, catalogDataForSelection, selectedOptionVectorControlled, configChanges, regenerativePowers);
    }

    /// <summary>
    /// Takes the catalog maximum torque when present and otherwise falls back to the largest y
    /// value of the adjusted maximum curve. Rated and maximum currents come from the adjusted data,
    /// so AdjustedData must be non-null. Frequency is passed in two argument positions.
    /// </summary>
    private CatalogData GetCatalogData(MotorCompleteDimensioningData completeDimData)
    {
        return new CatalogData(
            completeDimData.ProductData.OperationalData.MaxTorque ?? new SZDouble(completeDimData.AdjustedData.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxY()),
            completeDimData.ProductData.OperationalData.MaxSpeed,
            completeDimData.ProductData.OperationalData.RatedPower,
            null,
            completeDimData.ProductData.OperationalData.RatedSpeed,
            completeDimData.ProductData.OperationalData.RatedTorque,
            new SZDouble(completeDimData.AdjustedData.RatedCurrentAdjusted),
            completeDimData.ProductData.OperationalData.Frequency,
            completeDimData.ProductData.OperationalData.ReferenceVoltage,
            completeDimData.ProductData.OperationalData.WindingVoltage,
            completeDimData.ProductData.OperationalData.Connection,
            completeDimData.ProductData.BasicData.MotorTechnology,
            completeDimData.ProductData.BasicData.Type,
            completeDimData.ProductData.OperationalData.MinVoltage,
            completeDimData.ProductData.OperationalData.MaxVoltage,
            completeDimData.ProductData.OperationalData.MaxDcLinkVoltage,
            new SZDouble(completeDimData.AdjustedData.MaxCurrentAdjusted),
            completeDimData.ProductData.BasicData.MaxAltitude,
            completeDimData.ProductData.BasicData.MaxAmbientTemperature,
            completeDimData.ProductData.OperationalData.EfficiencyClassEu,
            completeDimData.ProductData.OperationalData.EfficiencyClassUs,
            completeDimData.ProductData.OperationalData.EfficiencyClassChina,
            completeDimData.ProductData.OperationalData.OptimizedFor,
            completeDimData.ProductData.OperationalData.Frequency,
            completeDimData.ProductData.BasicData.MotorInertia,
            completeDimData.ProductData.BasicData.NumberOfPoles,
            true);
    }

    /// <summary>
    /// Used when no operational data exists: numeric operational values are NaN and optional ones
    /// are null, while basic data such as technology, type, altitude, temperature, inertia and pole
    /// count is still copied. The connection falls back to its enum default when OperationalData is
    /// null.
    /// </summary>
    private CatalogData GetCatalogData(MotorProductData motorProductData)
    {
        return new CatalogData(
            null,
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            null,
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            null,
            new SZDouble(double.NaN),
            null,
            motorProductData.OperationalData?.Connection ?? default,
            motorProductData.BasicData.MotorTechnology,
            motorProductData.BasicData.Type,
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            new SZDouble(double.NaN),
            motorProductData.BasicData.MaxAltitude,
            motorProductData.BasicData.MaxAmbientTemperature,
            null,
            null,
            null,
            null,
            new SZDouble(double.NaN),
            motorProductData.BasicData.MotorInertia,
            motorProductData.BasicData.NumberOfPoles,
            true);
    }

    /// <summary>
    /// Builds placeholder dimensioning data without any calculation. Every status is Irrelevant
    /// except two: basic data is Ok when present and Error otherwise, and operational data is Ok
    /// when available and Error otherwise, which on the HandleNotAvailableProduct path is always
    /// Error.
    /// </summary>
    private static Shared.Motor.DomainModel.MotorCompleteDimensioningData GetMotorCompleteDimensioningDataFromProductData(MotorProductData motorProductData)
    {
        var dimensioningStatus = new MotorDimensioningStatus(
        new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant, ValidationResult.Irrelevant),
        new MotorDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant),
        new MotorDimensioningStatusConstraints(ValidationResult.Irrelevant),
        new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant),
        new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant),
        new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant),
        motorProductData.BasicData == null ? ValidationResult.Error : ValidationResult.Ok,
        motorProductData.IsOperationalDataAvailable ? ValidationResult.Ok : ValidationResult.Error,
        ValidationResult.Irrelevant);

        // When basic data is null the inertia is 0, and this one value fills both the
        // internal-inertia sum and the motor inertia.
        var motorInertia = new SZDouble(motorProductData.BasicData?.MotorInertia.Value ?? 0d);

        return new MotorCompleteDimensioningData(
            motorProductData,
            adjustedData: null,
            new RotaryMotorDimensioningResults(),
            dimensioningStatus,
            loadEnvelopeCurve: null,
            loadCharacteristics: null,
            sumOfInternalInertia: motorInertia,
            motorInertia: motorInertia,
            maxSpeedFromOptions: null,
            maxTorqueFromOptions: null,
            requiredOutputFrequency: null,
            minimumOutputFrequency: null,
            null,
            fieldWeakeningFactor: null,
            null,
            electricalBrakingChecksResult: null,
            null,
            mechanicalBrakeDimensioningData: null,
            timeCurveInfos: null,
            motorData4Print: null);
    }

    /// <summary>
    /// Collects the constraints, curve providers, speed utilization and derating inputs, runs
    /// MotorResultsCalculator once, then derives the field weakening factor, the braking checks,
    /// the brake data, the merged currents and the time curves from its results.
    /// </summary>
    private MotorCompleteDimensioningData CalculateMotorData(
        GetMotorDetailsInput input,
        AllLoadsAtStage loads,
        MotorVoltageData motorVoltageData,
        (MotorProductData motorProductData, MotorProductData alternativeMotorProductData, MotorProductData motorProductDataForCurves, MechanicalBrakeProductData mechanicalBrake, MechanicalBrakeProductData mechanicalBrakeForScope) productsTuple,
        MotorConfigurationConsequences motorConsequences,
        System.Threading.CancellationToken cancelToken)
    {
        List<MotorFreqConvCombinationData> motorFreqConverterCombinationConstraints = null;
        // Combination constraints are queried only when the converter provider supplies a series
        // id; otherwise the calculation receives null.
        var convSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();
        if (convSeriesId.HasValue)
        {
            motorFreqConverterCombinationConstraints = _dbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                productsTuple.motorProductData.BasicData.SeriesId,
                convSeriesId.Value);
        }

        List<Shared.Motor.DomainModel.CurrentMap.CurrentPointInCurrentMap> currentMap = null;
        // A current map is loaded only for motors whose series uses the current-map calculation
        // method, keyed by order number, short options, connection, the int-truncated frequency
        // and the converter series.
        if (CurrentCalculationMethod.CurrentMap == productsTuple.motorProductData.BasicData.CurrentCalculationMethod)
        {
            currentMap = _dbAdapterForMotor.GetCurrentMap4Motor(
                productsTuple.motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                productsTuple.motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                productsTuple.motorProductData.OperationalData.Connection,
                (int)productsTuple.motorProductData.OperationalData.Frequency.Value,
                motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
        }

        List<MotorConverterConfCombination> motorConverterCombinations = null;
        // Configured motor/converter combinations are looked up only when a primary order number
        // exists and the converter provider returns order numbers to validate; the third element
        // of the split is ignored.
        if (input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber != null)
        {
            var (motorOrderNumber, motorShortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(input.ConfigurationRelatedData.MotorConfigurationResultsProvider.MotorPrimaryOrderNumber);
            var converterOptionCombinations = input.AuxiliaryInterfaces.ConverterDataProvider?.GetOrderNumbersForOptionCombinationValidation(cancelToken);
            if (converterOptionCombinations != null)
            {
                // The collection expression copies the converter order numbers into a new
                // collection for the query.
                motorConverterCombinations = _dbAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(motorOrderNumber, motorShortOptions, [.. converterOptionCombinations.OrderNumbers]);
            }
        }

        // The curve provider chosen for the main product is reused below for the speed utilization
        // calculator and as the fallback for fluctuation curves.
        var motorCurveDataProvider = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, productsTuple.motorProductData);

        IMotorCurveDataContent alternativeMotorCurveDataProvider = null;
        if (productsTuple.alternativeMotorProductData != null)
        {
            alternativeMotorCurveDataProvider = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, productsTuple.alternativeMotorProductData);
        }

        IMotorCurveDataContent motorCurvesFromSupplyFluctuation = null;
        // With supply fluctuations, the calculation uses the fluctuation product's curves when
        // they exist and otherwise the main curves, so it is not left without curves just because
        // the second lookup found none.
        if (motorVoltageData.HasSupplyFluctuations)
        {
            if (productsTuple.motorProductDataForCurves?.Curves != null)
            {
                motorCurvesFromSupplyFluctuation = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, productsTuple.motorProductDataForCurves);
            }
            else
            {
                motorCurvesFromSupplyFluctuation = motorCurveDataProvider;
            }
        }

        // The cable length is null when either the specifications or the assumed length are
        // missing.
        var powerCableData = new PowerCableData4SpeedUtilization(input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications?.AssumedOrSelectedMotorCableLength?.Value,
            productsTuple.motorProductData.OperationalData.DefaultResistancePerMeter?.Value,
            input.AuxiliaryInterfaces.PowerCableInfoProvider);

        // The speed utilization calculator is created from the motor solution, technology,
        // converter integration, terminal voltage, the maximum speed read through .Value, and the
        // main curve provider.
        var speedUtilizationCalculator = SpeedUtilizationFactory.CreateCalculator(
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
            productsTuple.motorProductData.BasicData.MotorTechnology,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.IsConverterIntegrated,
            terminalVoltage: motorVoltageData.MotorTerminalVoltage,
            maxSpeed: productsTuple.motorProductData.OperationalData.MaxSpeed.Value,
            motorCurveData: motorCurveDataProvider,
            powerCableData);

        // Uses an empty filter applicator, new portfolio checks and null adjusted motor data, so
        // the calculator derives the adjusted data itself.
        CalculateMotorInput calculationInput = new(
            productsTuple.motorProductData,
            motorCurveDataProvider,
            productsTuple.alternativeMotorProductData,
            alternativeMotorCurveDataProvider,
            motorCurvesFromSupplyFluctuation,
            null,
            new FilterApplicatorEmpty(),
            new PortfolioSettingsChecks(),
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            MotorDimSpecChecks,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
            motorConsequences,
            input.ConfigurationRelatedData.UseConfiguration,
            loads,
            motorVoltageData,
            motorFreqConverterCombinationConstraints,
            motorConverterCombinations,
            input.AuxiliaryInterfaces.ConverterDataProvider,
            input.AuxiliaryInterfaces.CheckMotorConverterCombination,
            input.AuxiliaryInterfaces.AxisData,
            productsTuple.mechanicalBrake,
            adjustedMotorData: null);

        // The derater is chosen without thermal parameter data, using only the product and the
        // ambient conditions.
        var derater = DeraterFactoryHelper.GetDerater2Use(
            DeraterFactoryProvider,
            new MotorProductDataWithThermalParameter(productsTuple.motorProductData, null),
            null,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

        // Passed to the results calculator to allow or block current calculation for this series.
        var currentCalculationAllowedForSeries = _dbAdapterForMotorSeries.IsCurrentCalculationAllowed(productsTuple.motorProductData.BasicData.SeriesId);

        var motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(
            new CurveBuilderFactory(), derater, input.AuxiliaryInterfaces.AxisData);

        // The encoder safety checks receive the configured primary order number, which may be
        // null, together with the safety sensing and integrity settings.
        var motorResultCalculator = new MotorResultsCalculator(
            motorEnvironmentalAdjustments,
            currentCalculationAllowedForSeries,
            speedUtilizationCalculator,
            currentMap,
            null,
            new TimeCurveBuilder(),
            motorEncoderSafetyChecks: new MotorEncoderSafetyChecks(
                _dbAdapterForMotor,
                input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel),
            input.LoadRelatedData.LoadDataProvider);

        // Single calculation run; every later value in this method derives from these results or
        // from the product.
        var motorResults = motorResultCalculator.CalculateMotorResults(calculationInput);

        // Get currentsForLoads which contains MotorCurrentsForLoad (with reduction factor), factor and list of load cycle currents
        var currentsForDimensioning = new MotorCurrentsForLoadsWithCourse(null, null, new List<double>());
        // Keeps the default when the calculation returned no currents; that default has an empty
        // course list.
        if (motorResults.Currents != null)
        {
            currentsForDimensioning = motorResults.Currents;
        }
        // The field weakening factor is computed from the product, the adjusted data, the loads on
        // the motor and the DC link voltage.
        var fieldWeakeningFactor = MotorFieldWeakeningFactorCalculator.CalculateFieldWeakeningFactor(productsTuple.motorProductData, motorResults.AdjustedData, motorResults.LoadsOnMotor, motorVoltageData.DcLinkVoltage);
        // The first two checks are set to Irrelevant and two entries to null; the rest come from
        // the braking ramp check result.
        var electricalBrakingChecksResult = new ElectricalBrakingChecksResult(
            ValidationResult.Irrelevant, ValidationResult.Irrelevant,
            null,
            null,
            motorResults.BrakingRampCheckResult.OkMotorMaxMechanicalTorqueElectricalBraking,
            motorResults.BrakingRampCheckResult.OkMotorMaxMechanicalSpeedElectricalBraking,
            motorResults.BrakingRampCheckResult.OkMotorMaxElectricalTorqueAtSpeed,
            motorResults.BrakingRampCheckResult.MotorMaxElectricalTorqueUtilization,
            motorResults.BrakingRampCheckResult.MotorBrakingLoadPoint);

        // True when BrakeId is exactly empty, or non-empty and a brake product was found. For
        // example, "" gives true, a non-empty id with no brake gives false, and a null BrakeId or
        // null consequences gives false.
        var brakeRequired = motorConsequences?.BrakeId == string.Empty || ((motorConsequences?.BrakeId?.Length ?? 0) > 0 && productsTuple.mechanicalBrake != null);
        // A missing specification falls back to the enum's default value before the comparison
        // with Yes.
        var brakeRequiredBySpecifications = input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

        // Falls back to a linear mechanical model when the loads on the motor provide none; the
        // load points and distance stay null in that case.
        var mechanicalBrakeDimensioningData = MechanicalBrakeChecks.GetMechanicalBrakeDimensioningData(
            motorResults.LoadsOnMotor?.LoadCycleAtStage?.MechanicalModelData ?? new MechanicalModelData(ModelType.LinearModel),
            null,
            productsTuple.motorProductData.OperationalData.RatedTorque,
            productsTuple.motorProductData.OperationalData.StallTorque,
            motorResults.MotorInertia,
            productsTuple.mechanicalBrake?.CatalogData,
            motorResults.LoadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues?.LoadPoints4MaxValues,
            motorResults.LoadsOnMotor?.LoadCycleAtStage?.Distance,
            brakeRequired,
            input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
            brakeRequiredBySpecifications);

        // The braking current is merged into the load currents and is also kept as a separate
        // value.
        var motorCurrentsForLoads = new MotorCurrentsForLoads(MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(currentsForDimensioning.CurrentsForLoads.CurrentsForLoad, currentsForDimensioning.CurrentsForLoads.CurrentForElectricalBraking),
                                                              currentsForDimensioning.CurrentsForLoads.CurrentForElectricalBraking);

        TimeCurveInfos timeCurveInfos = null;
        // Time curves are produced only when the calculator returned them, and are keyed by the
        // base-type order number of the requested motor.
        if (motorResults?.MotorTimeCurves != null)
        {
            timeCurveInfos = new TimeCurveInfos(
                input.MotorProductDataId.GetBaseTypeOrderNumber(),
                motorResults.MotorTimeCurves.LoadTorqueWithMotorInertiaCurve,
                motorResults.MotorTimeCurves.LoadTorqueWithoutMotorInertiaCurve,
                motorResults.MotorTimeCurves.LoadPowerWithMotorInertiaCurve,
                motorResults.MotorTimeCurves.LoadPowerWithoutMotorInertiaCurve,
                motorResults.MotorTimeCurves.MotorSpeedCurve);
        }

        // Combines the product, the calculator results and the values derived above into one
        // complete dimensioning record, which Execute returns and also uses for the catalog data.
        return new MotorCompleteDimensioningData(
            productsTuple.motorProductData,
            motorResults.AdjustedData,
            motorResults.DimensioningResults,
            motorResults.DimensioningStatus,
            motorResults.LoadEnvelopeCurve,
            motorResults.LoadsOnMotor?.LoadCharacteristics,
            motorResults.SumOfInternalInertia,
            motorResults.MotorInertia,
            motorResults.MaxSpeedFromOptions,
            motorResults.MaxTorqueFromOptions,
            motorResults.RequiredOutputFrequency,
            motorResults.MinimumOutputFrequency,
            motorResults.MinConstantFrequency,
            fieldWeakeningFactor,
            motorResults.AlternativeContinuousCurve,
            electricalBrakingChecksResult,
            motorCurrentsForLoads,
            mechanicalBrakeDimensioningData,
            timeCurveInfos,
            motorResults.MotorData4Print);
    }

    /// <summary>
    /// Checks run in this order, and the first failing check decides the outcome: any missing
    /// required part returns false, while missing ambient conditions, or configuration use without
    /// a provider, throw ArgumentException.
    /// </summary>
    private static bool CheckInputParameters(GetMotorDetailsInput input)
    {
        if (input == null)
        {
            return false;
        }

        // A null id counts as empty through the ?? true fallback.
        if (input.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages == null)
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
        {
            throw new ArgumentException(nameof(input));
        }

        if (input.ConfigurationRelatedData.UseConfiguration && input.ConfigurationRelatedData.MotorConfigurationResultsProvider == null)
        {
            throw new ArgumentException(nameof(input));
        }

        return true;
    }

    #endregion
}
