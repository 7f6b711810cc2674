/*
 * Looks up one geared drive-system motor and its gearbox, then computes its dimensioning results:
 * loads, gearbox check, curves, field weakening factor, braking resistor check and configuration
 * changes. Execute validates a clone of the input and fetches the converter voltages.
 * GatherRequiredProductsAndConfigurations loads the products and configuration results in a fixed
 * order and stops with nulls at the first missing product. HandleNotAvailableProducts turns those
 * nulls into "not available" results, so CalculateDriveSystemDetails only runs when motor, gearbox
 * and operational data exist. The job keeps no state between calls beyond the collaborators
 * injected in the constructor.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Shared.Motor.DomainServices.Checks;
using System.Threading;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;

/// <summary>
/// Each Execute call works only on its own input, its clone and local values; the six properties
/// are set once in the constructor and only read afterwards.
/// </summary>
public class GetDriveSystemDetailsServiceJob : ServiceJobExBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>
{
    private IDBAdapterForMotors DbAdapterForMotor { get; }
    private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    private IGearboxChecksFactory GearboxChecksFactory { get; }
    private IMotorCurveDataProvider MotorCurveDataProvider { get; }
    private IDeraterFactoryProvider DeraterFactoryProvider { get; }
    /// <summary>
    /// Passed unchanged into the gearbox check in CalculateGearedMotorData.
    /// </summary>
    public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }

    public GetDriveSystemDetailsServiceJob(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForMotors dbAdapterForMotor,
        IDBAdapterForMotorSeries dbAdapterForMotorSeries,
        IGearboxChecksFactory gearboxChecksFactory,
        IMotorCurveDataProvider motorCurveDataProvider,
        IDeraterFactoryProvider deraterFactoryProvider,
        IGearboxDimSpecChecks gearboxDimSpecChecks)
        : base(serviceInfrastructure)
    {
        DbAdapterForMotor = dbAdapterForMotor;
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        GearboxChecksFactory = gearboxChecksFactory;
        MotorCurveDataProvider = motorCurveDataProvider;
        DeraterFactoryProvider = deraterFactoryProvider;
        GearboxDimSpecChecks = gearboxDimSpecChecks;
    }

    /// <summary>
    /// Returns an empty result when the product id is incomplete, an early "not available" result
    /// when a product or its operational data is missing, and otherwise the full valid result built
    /// by CalculateDriveSystemDetails.
    /// </summary>
    public override GetDriveSystemDetailsResult Execute(GetDriveSystemDetailsInput input,
        CancelableProgress<int>? progress, CancellationToken cancelToken)
    {
        // The same value of 1 is reported at the start and again just before returning.
        var progressValue = 1d;
        progress?.Report((int)progressValue, cancelToken);

        // Most lookups read from changedInput, while voltages, load data and some settings are
        // read from the original input.
        var changedInput = input.Clone();
        // Stays the result when CheckInputParameters returns false, for example when the gearbox
        // order number is empty.
        var serviceResult = GetDriveSystemDetailsResult.EmptyResult();

        if (CheckInputParameters(changedInput))
        {
            // Passing null as the converter series id gives the terminal voltage and the terminal
            // voltage with supply fluctuations (Stf).
            var voltages = input.AuxiliaryInterfaces.ConverterDataProvider.GetVoltagesForConverterSeriesId(null);

            // This voltage data object goes to curve building and the braking resistor check,
            // while the information object built below goes to product lookups and into the
            // result.
            var driveSystemVoltageData = new DriveSystemVoltageData(
                voltages.TerminalVoltage,
                voltages.TerminalVoltageWithStf);

            var driveSystemVoltage = new DriveSystemVoltageInformation(
                driveSystemVoltageData.DriveSystemVoltage,
                driveSystemVoltageData.DriveSystemVoltageWithStf);

            // Every database and configuration lookup happens here, before any calculation, so the
            // cancellation check below runs between the lookups and the heavier computations.
            var productsAndConfigTuple = GatherRequiredProductsAndConfigurations(input, cancelToken, changedInput,
                driveSystemVoltage);

            cancelToken.ThrowIfCancellationRequested();

            // HandleNotAvailableProducts checks the motor (Item1) and the gearbox (Item2), plus
            // the motor's operational data, in the same order that the gather step stops at.
            if (HandleNotAvailableProducts(changedInput, productsAndConfigTuple.Item1, productsAndConfigTuple.Item2,
                    driveSystemVoltage, out serviceResult))
                return serviceResult;

            // Reached only when motor, gearbox and operational data are all present, which the
            // null-forgiving accesses inside rely on.
            serviceResult = CalculateDriveSystemDetails(input, productsAndConfigTuple, changedInput,
                driveSystemVoltageData, driveSystemVoltage);
        }

        // Also runs on the empty-result path, so a cancelled call throws instead of returning.
        cancelToken.ThrowIfCancellationRequested();
        progress?.Report((int)progressValue, cancelToken);

        return serviceResult;
    }

    /// <summary>
    /// Tuple slots in order: motor, gearbox, motor at Stf voltage, required brake, standard brake,
    /// current map, motor configuration result, then inverter configuration result with the motor
    /// primary order number. An early return fills every slot after the missing product with null.
    /// Example: with no gearbox found, only the first slot is set.
    /// </summary>
    private (MotorProductData?, GearBoxProductData?, MotorProductData?, MechanicalBrakeProductData?,
        MechanicalBrakeProductData?, List<CurrentPointInCurrentMap>?,
        ConfigurationEngineServiceResult?, (ConfigurationEngineServiceResult? motor, string? motorPrimaryOrderNumber))
        GatherRequiredProductsAndConfigurations(GetDriveSystemDetailsInput input, CancellationToken cancelToken,
            GetDriveSystemDetailsInput changedInput, IMotorOrDriveSystemVoltageInformation driveSystemVoltage)
    {
        // Looks up the motor by base type id, drive system voltage and dimensioning
        // specifications, always as a mains motor at a converter.
        var motorProductData = DbAdapterForMotor.GetDriveSystemMotorByConditions(
            changedInput.MotorProductDataId?.MotorBaseTypeId,
            driveSystemVoltage,
            changedInput.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
            MotorSolution.MainsMotorAtConverter, cancelToken);

        // No motor: nothing else is looked up.
        if (motorProductData == null)
            return (null, null, null, null, null, null, null, (null, null));

        // The gearbox is found by the full order number from the product id, together with
        // mounting position and lubricant type taken from the original input.
        var gearBoxProductData = DbAdapterForMotor.GetGearBoxByFullOrderNo(changedInput.MotorProductDataId?.GearboxFullOrderNo,
            input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);

        if (gearBoxProductData == null)
            return (motorProductData, null, null, null, null, null, null, (null, null));

        // Without operational data, the Stf motor, brakes, current map and configuration are
        // skipped, because they need rated values and frequency.
        if (!motorProductData.IsOperationalDataAvailable)
            return (motorProductData, gearBoxProductData, null, null, null, null, null, (null, null));

        MotorProductData? motorProductDataWithStf = null;
        // A second motor record is loaded only when a fluctuation voltage exists;
        // GetMotorCurveDataContents uses its curves for the Stf curve set.
        if (driveSystemVoltage.VoltageForCurveWithFluctuations != null)
        {
            motorProductDataWithStf = DbAdapterForMotor.GetMotorByConditions(
                changedInput.MotorProductDataId?.MotorBaseTypeId,
                driveSystemVoltage.VoltageForCurveWithFluctuations.Value, null,
                changedInput.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                MotorSolution.MainsMotorAtConverter, cancelToken);
        }

        // All three values are null when no configuration results provider is set.
        var (resultMotor, resultInverter, motorPrimaryOrderNumber) =
            GetConfigurationResult(changedInput, motorProductData, cancelToken);

        //Needed for brake order number.
        var configurationConsequences =
            ExtractMotorConfigurationConsequences.ExtractConsequences(resultMotor?.PrimaryConsequenceDictionary)!;
        // The extracted consequences supply the brake order number; together with the
        // UseConfiguration flag and BrakeRequired, they decide which brake is returned.
        var mechanicalBrakeProductData =
            MechanicalBrakesHelper.GetRequiredMechanicalBrake(DbAdapterForMotor, configurationConsequences,
                changedInput.UseConfiguration, changedInput.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);

        // for moment of inertia, the mechanical brake needs to be included in the drive system.
        MechanicalBrakeProductData? mechanicalBrakeStandard = null;
        // The standard brake is fetched only when configuration is used and the motor consequences
        // name a brake id; it is later handed to the configuration change determination.
        if (input.UseConfiguration && !string.IsNullOrEmpty(configurationConsequences.BrakeId))
        {
            mechanicalBrakeStandard = MechanicalBrakesHelper.GetMechanicalBrakeStandard(DbAdapterForMotor, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired, motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);
        }

        List<CurrentPointInCurrentMap>? currentMap = null;

        // A current map is loaded only for motors whose current is calculated from a map;
        // otherwise the slot stays null.
        if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
        {
            // The rated frequency is cast to int, so a stored 50.0 becomes 50, and a fractional
            // value such as 59.9 becomes 59.
            currentMap = DbAdapterForMotor.GetCurrentMap4Motor(
                motorProductData.DataId.GetBaseTypeOrderNumber(),
                motorProductData.DataId.GetBaseTypeShortOptions(),
                motorProductData.OperationalData.Connection,
                (int)motorProductData.OperationalData.Frequency!.Value,
                null);
        }

        return (motorProductData, gearBoxProductData, motorProductDataWithStf, mechanicalBrakeProductData,
            mechanicalBrakeStandard, currentMap,
            resultMotor,
            (resultInverter, motorPrimaryOrderNumber));
    }

    /// <summary>
    /// Returns the motor and inverter configuration results and the primary order number from the
    /// provider, or three nulls when the input has no provider.
    /// </summary>
    private static (ConfigurationEngineServiceResult? resultMotor, ConfigurationEngineServiceResult? resultInverter,
        string? motorPrimaryOrderNumber) GetConfigurationResult(GetDriveSystemDetailsInput changedInput,
            MotorProductData motorProductData, CancellationToken cancelToken)
    {
        if (changedInput.ConfigurationResultsProvider != null)
        {
            var (resultMotor, resultInverter) =
                changedInput.ConfigurationResultsProvider.GetConfigurationResults(
                    motorProductData, cancelToken);
            var motorPrimaryOrderNumber = changedInput.ConfigurationResultsProvider.MotorPrimaryOrderNumber;
            return (resultMotor, resultInverter, motorPrimaryOrderNumber);
        }

        return (null, null, null);
    }

    /// <summary>
    /// Returns true with a ready result when a product is missing, or false with an empty result so
    /// that Execute goes on to the calculation.
    /// </summary>
    private static bool HandleNotAvailableProducts(GetDriveSystemDetailsInput changedInput,
        MotorProductData? motorProductData, GearBoxProductData? gearBoxProductData,
        IMotorOrDriveSystemVoltageInformation driveSystemVoltage,
        out GetDriveSystemDetailsResult serviceResult)
    {
        // The product id from the input goes into the result, so the client can still build the
        // message text.
        if (motorProductData == null)
        {
            // Message needs to contain the usable number, otherwise message text can't be calculated on the client.
            serviceResult =
                GetDriveSystemDetailsResult.ProductNotAvailableInDatabaseResult(changedInput.MotorProductDataId,
                    string.Empty);
            return true;
        }

        // A missing gearbox gives the same result type as a missing motor.
        if (gearBoxProductData == null)
        {
            serviceResult = GetDriveSystemDetailsResult.ProductNotAvailableInDatabaseResult(changedInput.MotorProductDataId, string.Empty);
            return true;
        }

        // Without operational data, catalog and geared data are built from the product data alone,
        // with no adjusted data, no thermal parameter and no loads.
        if (!motorProductData.IsOperationalDataAvailable)
        {
            var motorSeriesManufacturerInfo =
                changedInput.AuxiliaryInterfaces.AxisData.GetMotorSeriesManufacturerInfo(
                    motorProductData.BasicData.SeriesId);

            var gearedMotorOrDriveSystemData = GearedMotorQueryHelper.CreateGearedMotorOrDriveSystemDataFromProductData(
                motorProductData,
                gearBoxProductData,
                changedInput.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio
                    .GearboxCategory, null, motorSeriesManufacturerInfo);

            var gearedMotorCatalogData =
                GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(motorProductData, null);

            serviceResult =
                GetDriveSystemDetailsResult.OperationalDataNotAvailableResult(changedInput.MotorProductDataId,
                    gearedMotorCatalogData, gearedMotorOrDriveSystemData, driveSystemVoltage, null);
            return true;
        }

        // The empty result is only a placeholder for the out parameter; Execute ignores it when
        // false is returned.
        serviceResult = GetDriveSystemDetailsResult.EmptyResult();
        return false;
    }

    /// <summary>
    /// Builds the calculator chain from the gathered products, dimensions the geared motor, and
    /// then derives the field weakening factor, the braking resistor results and the optional
    /// configuration changes for the valid result.
    /// </summary>
    private GetDriveSystemDetailsResult CalculateDriveSystemDetails(GetDriveSystemDetailsInput input,
        (MotorProductData? motorProductData, GearBoxProductData? gearBoxProductData,
            MotorProductData? motorProductDataWithStf, MechanicalBrakeProductData? mechanicalBrakeProductData,
            MechanicalBrakeProductData? mechanicalBrakeStandard, List<CurrentPointInCurrentMap>? currentMap,
            ConfigurationEngineServiceResult? resultMotor,
            (ConfigurationEngineServiceResult? resultInverter, string? motorPrimaryOrderNumber) rest)
            requiredProductsAndConfigTuple,
        GetDriveSystemDetailsInput changedInput, IMotorOrDriveSystemVoltageData voltageData,
        IMotorOrDriveSystemVoltageInformation driveSystemVoltage)
    {
        // The thermal-model decision depends only on motor and gearbox; CalculateGearedMotorData
        // makes the same call again for the gearbox check.
        var useThermalModel = ThermalModelSwitch.UseThermalModel(new MotorProductDataWithThermalParameter(requiredProductsAndConfigTuple.motorProductData!, null),
            requiredProductsAndConfigTuple.gearBoxProductData);

        // The load provider chooses the most asymmetric load case, based on the motor's rated
        // torque and rated speed; these are read with null-forgiving operators, since operational
        // data is known to exist here.
        var loadsOnMotor = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
            requiredProductsAndConfigTuple.motorProductData!.OperationalData.RatedTorque!.Value,
            requiredProductsAndConfigTuple.motorProductData!.OperationalData.RatedSpeed!.Value,
            requiredProductsAndConfigTuple.gearBoxProductData,
            null,
            useThermalModel);

        // The gearbox check implementation is chosen from the geared dimensioning specifications,
        // the portfolio settings and the load provider.
        var gearboxChecks = GearboxChecksFactory.GetGearboxCheck(
            changedInput.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
            changedInput.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            changedInput.LoadRelatedData.LoadDataProvider);

        // Item3 is the motor loaded at the fluctuation voltage; it may be null.
        var curveContentTuple = GetMotorCurveDataContents(requiredProductsAndConfigTuple.motorProductData!,
            requiredProductsAndConfigTuple.Item3, voltageData);

        // The derater is chosen from motor, gearbox and ambient conditions, and feeds the
        // environmental adjustments of the results calculator.
        var deraterFactory = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, new MotorProductDataWithThermalParameter(requiredProductsAndConfigTuple.motorProductData!, null),
            requiredProductsAndConfigTuple.gearBoxProductData,
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

        // The series-level result of IsCurrentCalculationAllowed is passed as the calculator's
        // second argument.
        var lookUpForDesignFactor = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(requiredProductsAndConfigTuple.motorProductData!.BasicData.SeriesId);

        // The speed utilization calculator is the empty variant, and the current map may be null;
        // encoder safety checks use the sensing and integrity level from the safety settings.
        IMotorResultsCalculator motorResultsCalculator = new MotorResultsCalculator(
            new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), deraterFactory, input.AuxiliaryInterfaces.AxisData),
            lookUpForDesignFactor,
            new EmptySpeedUtilizationCalculator(),
            requiredProductsAndConfigTuple.currentMap,
            null,
            new TimeCurveBuilder(),
            new DriveSystemEncoderSafetyChecks(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.
                SafetySettings.SafetyActualValueSensing ,input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.
                SafetySettings.SafetyIntegrityLevel) ,input.LoadRelatedData.LoadDataProvider);

        // The brake, configuration result and primary order number are passed with null-forgiving
        // operators, even though they can be null when configuration is not used.
        var gearedMotorData = CalculateGearedMotorData(changedInput, loadsOnMotor,
            (requiredProductsAndConfigTuple.gearBoxProductData, requiredProductsAndConfigTuple.motorProductData!,
            requiredProductsAndConfigTuple.mechanicalBrakeProductData!, requiredProductsAndConfigTuple.resultMotor!,
            requiredProductsAndConfigTuple.rest.motorPrimaryOrderNumber!),
            voltageData, gearboxChecks, motorResultsCalculator, curveContentTuple);

        // Calculate field weakening factor for Motor
        var fieldWeakeningFactor = MotorFieldWeakeningFactorCalculator.CalculateFieldWeakeningFactor(
            requiredProductsAndConfigTuple.motorProductData,
            gearedMotorData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData,
            gearedMotorData.LoadsOnMotor,
            0);

        // Uses the loads from the geared motor result, not the earlier loadsOnMotor.
        var brakingResistorDimensioningResults =
            GetBrakingResistorDimensioningResults(requiredProductsAndConfigTuple.motorProductData,
                requiredProductsAndConfigTuple.resultMotor!,
                requiredProductsAndConfigTuple.rest.resultInverter, changedInput, voltageData,
                gearedMotorData);

        // Wraps the computed data with the field weakening factor; the catalog data and the final
        // result both use this wrapped instance.
        var gearedMotorDataWithFieldweakening =
            new GearedMotorOrDriveSystemData(gearedMotorData.GearedMotorOrDriveSystemData, null, fieldWeakeningFactor);

        var gearedMotorCatalogData =
            GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(
                requiredProductsAndConfigTuple.motorProductData,
                gearedMotorDataWithFieldweakening.MotorCompleteDimensioningData.AdjustedData);

        // Both stay null unless configuration is used, and the result carries them as they are.
        MotorConfigurationConsequences? motorConfigConsequences = null;
        MotorConfigChanges? motorConfigChanges = null;

        if (input.UseConfiguration)
        {
            motorConfigConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(requiredProductsAndConfigTuple.resultMotor!.PrimaryConsequenceDictionary);

            motorConfigChanges = MotorConfigChangesDeterminator.DetermineConfigChanges(
                requiredProductsAndConfigTuple.motorProductData,
                requiredProductsAndConfigTuple.gearBoxProductData,
                requiredProductsAndConfigTuple.mechanicalBrakeProductData,
                requiredProductsAndConfigTuple.mechanicalBrakeStandard,
                input.LoadRelatedData.LoadDataProvider.GetRadialForce(),
                motorConfigConsequences);
        }

        // The comparison ignores order, so motor lists {A, B} and {B, A} count as equal.
        var allMotorsAreEqual =
            input.LoadDistributionMotorOrderNumbers.Item1.EqualsIgnoreOrder(input.LoadDistributionMotorOrderNumbers.Item2);
        var loadDistributionType = input.LoadDistributionType;

        return GetDriveSystemDetailsResult.ValidResult(changedInput.MotorProductDataId
            , gearedMotorCatalogData
            , gearedMotorDataWithFieldweakening
            , driveSystemVoltage
            , brakingResistorDimensioningResults
            , motorConfigConsequences
            , motorConfigChanges, allMotorsAreEqual, loadDistributionType);
    }

    /// <summary>
    /// Returns the standard curve content and an Stf content. The Stf content is null without
    /// supply fluctuations; when there are fluctuations but no Stf motor curves, it reuses the
    /// standard content.
    /// </summary>
    private (IMotorCurveDataContent curveData2Create, IMotorCurveDataContent? curveData2CreateStf)
        GetMotorCurveDataContents(
            MotorProductData motorProductData,
            MotorProductData? motorProductDataWithStf,
            IMotorOrDriveSystemVoltageData voltageData)
    {
        var curveData2Create = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(
            MotorCurveDataProvider, motorProductData);

        IMotorCurveDataContent? curveData2CreateStf = null;

        if (voltageData.HasSupplyFluctuations)
        {
            if (motorProductDataWithStf?.Curves != null)
            {
                curveData2CreateStf = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(
                    MotorCurveDataProvider, motorProductDataWithStf);
            }
            else
            {
                curveData2CreateStf = curveData2Create;
            }
        }

        return (curveData2Create, curveData2CreateStf);
    }

    /// <summary>
    /// Builds derating inputs from ambient conditions, voltage, pulse frequency and required output
    /// frequency, then checks the braking resistor against the converter, efficiency and motor
    /// loads.
    /// </summary>
    private static DriveSystemBrakingResistorDimensioningResults
        GetBrakingResistorDimensioningResults(MotorProductData motorProductData,
            ConfigurationEngineServiceResult configurationResultMotor,
            ConfigurationEngineServiceResult? configurationResultInverter, GetDriveSystemDetailsInput changedInput,
            IMotorOrDriveSystemVoltageData voltageData, GearedMotorOrDriveSystemDataWithLoads gearedMotorDataWithLoads)
    {
        var ambientConditions = changedInput.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions;
        var driveSystemVoltage = voltageData.DriveSystemVoltage;
        // Null when no pulse frequency is set in the specifications.
        var pulseFrequency = changedInput.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.PulseFrequency?.GetPulseFrequencyFromEnum();
        var relevantData4FreqConvDeratingFactors = new RelevantData4FreqConvDeratingFactors(ambientConditions, driveSystemVoltage, pulseFrequency, gearedMotorDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.RequiredOutputFrequency);

        var brakingResistorOrderNumber = string.Empty;
        // A braking resistor id is read only from an inverter result in state Ok; otherwise an
        // empty order number is passed on.
        if (configurationResultInverter is { State: ResultState.Ok })
        {
            brakingResistorOrderNumber = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationResultInverter.PrimaryConsequenceDictionary, ConfigurationConsequenceList.BrakingResistorID);
        }
        // The converter order number and short option come from the motor configuration result,
        // not from the inverter result.
        var converterOrderNumAndShortOption = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationResultMotor?.PrimaryConsequenceDictionary, ConfigurationConsequenceList.FrequencyConverter);

        // Efficiency is read with a null-forgiving operator, since this method only runs after
        // operational data was confirmed.
        var result = CommonDriveSystemFunctions.CheckBrakingResistor(brakingResistorOrderNumber, converterOrderNumAndShortOption, relevantData4FreqConvDeratingFactors, motorProductData.OperationalData.Efficiency!.Value, gearedMotorDataWithLoads.LoadsOnMotor, changedInput.BrakingResistorDimensioning);

        return result;
    }


    /// <summary>
    /// Checks the gearbox against the loads, derives brake matching from the configuration
    /// consequences, and then delegates to CalculateSingleDirectlyGearedMotorData with context,
    /// curves, auxiliary checks and configuration data.
    /// </summary>
    private GearedMotorOrDriveSystemDataWithLoads CalculateGearedMotorData(GetDriveSystemDetailsInput input,
        AllLoadsAtStage loadsOnGearboxOutput,
        (GearBoxProductData? gearBoxProductData, MotorProductData motorProductData,
        MechanicalBrakeProductData? mechanicalBrakeProductData, ConfigurationEngineServiceResult resultMotor,
        string motorPrimaryOrderNumber) productsAndConfigTuple,
        IMotorOrDriveSystemVoltageData driveSystemVoltageData,
        IGearboxChecks gearboxChecks,
        IMotorResultsCalculator motorResultsCalculator,
        (IMotorCurveDataContent curveData2CreateForCalc,
        IMotorCurveDataContent? curveData2CreateStfForCalc) curveContentTuple)
    {
        // Rated power falls back to a zero SZDouble when operational data is missing; the
        // thermal-model flag is recomputed the same way as in CalculateDriveSystemDetails.
        var gearboxWithResult = gearboxChecks.CheckGearbox(productsAndConfigTuple.gearBoxProductData!,
            loadsOnGearboxOutput,
            productsAndConfigTuple.resultMotor?.PrimaryConsequenceDictionary,
            productsAndConfigTuple.motorProductData!.BasicData.CoolingMethod,
            productsAndConfigTuple.motorProductData.IsOperationalDataAvailable
                ? productsAndConfigTuple.motorProductData.OperationalData.RatedPower!
                : new SZDouble(default(double)),
            productsAndConfigTuple.motorProductData.BasicData.ShaftHeight, new FilterApplicatorEmpty(),
            new PortfolioSettingsChecks(), GearboxDimSpecChecks, null,
            ThermalModelSwitch.UseThermalModel(new MotorProductDataWithThermalParameter(productsAndConfigTuple.motorProductData, null), productsAndConfigTuple.gearBoxProductData));

        // Null consequences are handled by the null-conditional accesses below.
        var configurationConsequences =
            ExtractMotorConfigurationConsequences.ExtractConsequences(
                productsAndConfigTuple.resultMotor?.PrimaryConsequenceDictionary);
        // True when the brake id is an empty string, or when it is non-empty and a brake product
        // was found. Example: brake id "B1" with no brake product gives false, and null
        // consequences also give false.
        var filterCategoryCouldBeMatched =
            configurationConsequences?.BrakeId == string.Empty || (configurationConsequences?.BrakeId?.Length > 0 &&
                                                                   productsAndConfigTuple.mechanicalBrakeProductData !=
                                                                   null);

        // Only BrakeRequired.Yes counts as required.
        var isBrakeRequired = input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired == BrakeRequired.Yes;

        // The null arguments leave those context slots empty for this single-motor drive-system
        // case.
        var context = new GearedMotorDimensioningContext(
            input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
            input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
            null,
            driveSystemVoltageData,
            loadsOnGearboxOutput,
            null);

        // The rated torque falls back to 0 when operational data is null; only the standard and
        // Stf curve contents are filled in, with the middle slot left null.
        return GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(
            context,
            new GearedMotorChecks.GearedMotorDataAndCurves(gearboxWithResult, productsAndConfigTuple.motorProductData,
                productsAndConfigTuple.motorProductData.OperationalData?.RatedTorque!.Value ?? 0, null,
                productsAndConfigTuple.mechanicalBrakeProductData, (curveContentTuple.curveData2CreateForCalc,
                    null, curveContentTuple.curveData2CreateStfForCalc)),
            new GearedMotorChecks.AuxiliaryInterfaces(new PortfolioSettingsChecks(),
                new DriveSystemDimSpecChecks(), input.AuxiliaryInterfaces.CheckMotorConverterCombination,
                new FilterApplicatorEmpty(), motorResultsCalculator,
                input.AuxiliaryInterfaces.ConverterDataProvider, input.AuxiliaryInterfaces.AxisData),
            new GearedMotorChecks.ConfigurationData(input.UseConfiguration, configurationConsequences, null,
                productsAndConfigTuple.motorPrimaryOrderNumber!),
            filterCategoryCouldBeMatched,
            input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
            isBrakeRequired);
    }

    /// <summary>
    /// Returns false, giving an empty result, when the base type id or the gearbox order number is
    /// missing; it throws ArgumentNullException for missing settings or a missing configuration
    /// provider.
    /// </summary>
    private static bool CheckInputParameters(GetDriveSystemDetailsInput input)
    {
        // A null product id counts as missing through the "?? true" fallback.
        if ((input.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() ?? true) ||
            string.IsNullOrEmpty(input.MotorProductDataId?.GearboxFullOrderNo))
        {
            return false;
        }

        if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        if (input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications == null ||
            input.PortfolioAndDimSpecSettings?.GearedSpecificDimSpecs == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        // UseConfiguration requires a provider, because GetConfigurationResult would otherwise
        // return nulls that the later steps dereference.
        if (input.UseConfiguration && input.ConfigurationResultsProvider == null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        return true;
    }
}
