/*
 * Validates one motor-and-gearbox combination named by the input's DataId and returns a
 * ValidateGearedMotorResult holding motor dimensioning, gearbox, brake and default VPM results.
 * Execute first checks the input, then calls TryGetMotorVoltageData and
 * TryGatherRequiredProductData; on failure each hands back a prebuilt error result from one of the
 * Return... builders, and Execute returns it at once. With voltage info, product data, curves, an
 * optional current map and optional systemic gearbox data, Execute builds the gearbox checks,
 * brake flags, derater, speed-utilization calculator and results calculator. It feeds them all
 * into GearedMotorChecks.CalculateSingleDirectlyGearedMotorData and maps its output onto the
 * result. The injected adapters and providers are the only state the methods share, and
 * cancellation is checked between the major stages.
 */
using Shared.Axis.DomainModel;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces;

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
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using static Shared.Motor.DomainServices.GearBoxCalculations.GearedMotorChecks;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;

using Siemens.Sizer.Significance;

using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Motor.ApplicationServices.VS_ValidateGearedMotor
{
    /// <summary>
    /// Implements the motor service for the jbVS validateGearedMotor.
    /// </summary>
    public class ValidateGearedMotorServiceJob
        : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<ValidateGearedMotorInput,
            ValidateGearedMotorResult>
    {
        /// <summary>
        /// Gets a reference to the defined DB adapter for motors.
        /// </summary>
        public IDBAdapterForMotors DbAdapterForMotor { get; }

        /// <summary>
        /// Gets a reference to the defined DB adapter for motors.
        /// </summary>
        public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }

        /// <summary>
        /// Gets a reference to the defined DB adapter for system constraints.
        /// </summary>
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }

        /// <summary>
        /// Gets a reference to the defined factory to create gearbox checks.
        /// </summary>
        public IGearboxChecksFactory GearboxChecksFactory { get; }

        /// <summary>
        /// Gets a reference to the defined motor curves provider.
        /// </summary>
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }

        /// <summary>
        /// Gets a reference to the derater factory provider.
        /// </summary>
        public IDeraterFactoryProvider DeraterFactoryProvider { get; }

        /// <summary>
        /// Gets the rated point provider.
        /// </summary>
        public IRatedPointProvider RatedPointProvider { get; }

        /// <summary>
        /// Gets a reference to the motor dimensioning specification checks.
        /// </summary>
        public IMotorDimSpecChecks MotorDimSpecChecks { get; }

        /// <summary>
        /// Gets a reference to the gearbox dimensioning specification checks.
        /// </summary>
        public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }

        /// <summary>
        /// Gets a reference to the motor voltage determinator.
        /// </summary>
        public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        /// <summary>
        /// Gets the systemic data at gearbox provider.
        /// </summary>
        public ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }

        /// <summary>
        /// Gets the speed utilization factory.
        /// </summary>
        public ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateGearedMotorServiceJob" /> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure.</param>
        /// <param name="dbAdapterForMotor">The database adapter for motors.</param>
        /// <param name="dbAdapterForMotorSeries">The database adapter for motor series.</param>
        /// <param name="dbAdapterForSysConstr">The database adapter for system constraints.</param>
        /// <param name="gearboxChecksFactory">The factory to create gearbox checks.</param>
        /// <param name="motorCurveDataProvider">Provider for motor curves.</param>
        /// <param name="deraterFactoryProvider">Provider for evaluating the correct derater factory according to the input.</param>
        /// <param name="ratedPointProvider">The rated point provider.</param>
        /// <param name="motorDimSpecChecks">dim spec checks.</param>
        /// <param name="gearboxDimSpecChecks">The gearbox dim spec checks.</param>
        /// <param name="motorVoltageDeterminator">The motor voltage determinator.</param>
        /// <param name="systemicDataAtGearboxProvider">The systemic data at gearbox provider.</param>
        /// <param name="speedUtilizationFactory">The speed utilization factory.</param>
        public ValidateGearedMotorServiceJob(IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor,
            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            IGearboxChecksFactory gearboxChecksFactory,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IRatedPointProvider ratedPointProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
            ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
            : base(serviceInfrastructure)
        {
            // Dependencies are stored without null checks, so a missing one only shows up as a
            // NullReferenceException when Execute or a helper first uses it.
            this.DbAdapterForMotor = dbAdapterForMotor;
            this.DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            this.DbAdapterForSysConstr = dbAdapterForSysConstr;
            this.GearboxChecksFactory = gearboxChecksFactory;
            this.MotorCurveDataProvider = motorCurveDataProvider;
            this.DeraterFactoryProvider = deraterFactoryProvider;
            this.RatedPointProvider = ratedPointProvider;
            this.MotorDimSpecChecks = motorDimSpecChecks;
            this.GearboxDimSpecChecks = gearboxDimSpecChecks;
            this.MotorVoltageDeterminator = motorVoltageDeterminator;
            this.SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            this.SpeedUtilizationFactory = speedUtilizationFactory;
        }

        /// <summary>
        /// Executes the service.
        /// </summary>
        /// <param name="input">The service input.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancelToken">A cancellation token.</param>
        /// <returns>
        /// The result of the job, or, <c>null</c> if the job was cancelled.
        /// </returns>
        public override ValidateGearedMotorResult Execute(
            ValidateGearedMotorInput input, 
            CancelableProgress<int> progress, 
            CancellationToken cancelToken)
        {
            // Progress is reported once, at the start; a null progress is allowed and skipped.
            progress?.Report(1, cancelToken);
            // A cancelled token throws OperationCanceledException here and at each later
            // ThrowIfCancellationRequested, so cancellation leaves Execute by exception rather
            // than by a returned value.
            cancelToken.ThrowIfCancellationRequested();

            // Placeholder result with every field null; it is returned unchanged when
            // CheckInputParameters returns false, which happens when DataId is null or has no base
            // type.
            var validationResult = new ValidateGearedMotorResult(null, null, null, null, null, null, null, null, null, null);
            // CheckInputParameters returns false only for a missing DataId; other invalid inputs
            // make it throw, so they never reach the code below.
            if (CheckInputParameters(input))
            {
                // Filled by TryGetMotorVoltageData; it is known to be non-null with at least one
                // voltage entry once that call returns true.
                IMotorOrDriveSystemVoltageInformation motorVoltageInfo;
                // Every false path of TryGetMotorVoltageData sets a non-null error result, so a
                // false return ends Execute with that error status.
                if (!TryGetMotorVoltageData(input, out motorVoltageInfo, out var result, cancelToken) && result != null)
                    return result;

                // These outputs come from TryGatherRequiredProductData; currentMap and
                // systemicDataAtGearboxInput may still be null after a successful call, because
                // each is filled only in its own case.
                MotorProductDataWithThermalParameter motorProductDataWithThermalParamsProvider;
                GearBoxProductData gearBoxProductData;
                IMotorCurveDataContent motorCurveAtAmbientTemperature;
                List<CurrentPointInCurrentMap> currentMap;
                SystemicDataAtGearboxInput systemicDataAtGearboxInput;
                // As with the voltage step, each false path sets an error result, so a failed
                // lookup of motor, operational data, gearbox, curves or systemic data returns
                // here.
                if (!TryGatherRequiredProductData(input, motorVoltageInfo, out motorProductDataWithThermalParamsProvider,
                        out gearBoxProductData, out motorCurveAtAmbientTemperature, out currentMap, out systemicDataAtGearboxInput, 
                        out result, cancelToken) && result != null)
                    return result;

                /*cancel*/
                cancelToken.ThrowIfCancellationRequested();
                // May be null; GetMotorFreqConvCombinations then returns an empty list instead of
                // querying the system constraints.
                var converterSeriesIdForCombination =
                    input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();

                // The combinations end up in the dimensioning context passed to
                // CalculateSingleDirectlyGearedMotorData.
                var motorFreqConvCombinations = GetMotorFreqConvCombinations(motorProductDataWithThermalParamsProvider.MotorProductData, 
                    converterSeriesIdForCombination);

                var ratedPointProvider = RatedPointProvider;
                // Systemic N1 and M1 are passed as null unless the planetary-with-systemic-data
                // case filled systemicDataAtGearboxInput; the flag from the gearbox portfolio
                // tells the provider which pair to base the rated point on.
                var motorRatedPoint = ratedPointProvider.GetMotorRatedPoint(
                    motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData.RatedSpeed.Value,
                    motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData.RatedTorque.Value,
                    systemicDataAtGearboxInput?.RatedSpeedN1.Value, systemicDataAtGearboxInput?.RatedTorqueM1.Value,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData);

                // The configuration result supplies both the consequence dictionary used for brake
                // and gearbox checks and the configuration part of the returned result.
                var configurationResult = input.ConfigurationResultsProvider.GetConfigurationResult(cancelToken);

                // Passed to ConfigurationData below as the complete primary order number.
                var motorPrimaryOrderNumber = input.ConfigurationResultsProvider.MotorPrimaryOrderNumber;

                // consequences retrieved from configuration engine.
                cancelToken.ThrowIfCancellationRequested();
                // The extracted consequences carry the BrakeId used for brakeCombinationAreEnabled
                // and are passed to the geared-motor calculation.
                var primaryMotorConfigurationConsequences =
                    ExtractMotorConfigurationConsequences.ExtractConsequences(configurationResult.PrimaryConsequenceDictionary);

                // The brake found from the configuration consequences may be null; it feeds both
                // the brake-combination flag and GearedMotorDataAndCurves.
                var mechanicalBrakeRequiredByConfigurationEngine = 
                    MechanicalBrakesHelper.GetMechanicalBrakeRequiredByConfig(DbAdapterForMotor, primaryMotorConfigurationConsequences, input.LogAction);

                //All Loads at Motor
                var allLoadsAtMotor = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
                    motorRatedPoint.RatedTorque, motorRatedPoint.RatedSpeed, gearBoxProductData,
                    null, ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParamsProvider, gearBoxProductData));

                //cancel
                cancelToken.ThrowIfCancellationRequested();

                // The factory picks the gearbox check implementation from the geared-specific
                // specs, the portfolio settings and the load provider.
                var geaboxChecks =
                    GearboxChecksFactory.GetGearboxCheck(
                        input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                        input.LoadRelatedData.LoadDataProvider);

                // Rated power falls back to an SZDouble of 0 when operational data is missing; the
                // same thermal-model switch used for the load data is passed so that loads and
                // gearbox checks agree.
                var gearBoxWithResults = geaboxChecks.CheckGearbox(
                    gearBoxProductData, allLoadsAtMotor, configurationResult?.PrimaryConsequenceDictionary,
                    motorProductDataWithThermalParamsProvider.MotorProductData.BasicData.CoolingMethod,
                    motorProductDataWithThermalParamsProvider.MotorProductData.IsOperationalDataAvailable ? 
                        motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData.RatedPower :
                        new SZDouble(0), motorProductDataWithThermalParamsProvider.MotorProductData.BasicData.ShaftHeight,
                        new FilterApplicatorEmpty(), new PortfolioSettingsChecks(), GearboxDimSpecChecks, null,
                        ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParamsProvider, gearBoxProductData));

                // True when the configured BrakeId is an empty string, or when it is non-empty and
                // the configuration engine returned a brake. Null consequences or a null BrakeId
                // give false, as does a non-empty BrakeId with no brake found.
                var brakeCombinationAreEnabled =
                    primaryMotorConfigurationConsequences?.BrakeId == string.Empty
                    || (primaryMotorConfigurationConsequences?.BrakeId?.Length > 0 &&
                        mechanicalBrakeRequiredByConfigurationEngine != null);

                // Same call and arguments as in TryGatherRequiredProductData, so the terminal
                // voltage here matches the one the motor curves were fetched for.
                var motorVoltageData4Dimensioning = motorVoltageInfo.GetVoltageDataForDimensioning(
                    motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData?.FreqConvSeriesId,
                    input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

                // The derater is chosen from the motor, the gearbox and the ambient conditions,
                // and is only used through MotorEnvironmentalAdjustments.
                var derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider,
                    motorProductDataWithThermalParamsProvider, gearBoxProductData,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

                // Series-level switch that tells MotorResultsCalculator whether currents take part
                // in the combination voltage range analysis.
                var considerCurrentsInCombinationVoltageRangeAnalysis =
                    DbAdapterForMotorSeries.IsCurrentCalculationAllowed(
                        motorProductDataWithThermalParamsProvider.MotorProductData.BasicData.SeriesId);

                // Cable length and resistance per meter may each be null; the cable info provider
                // is passed along with them.
                var powerCableData4SpeedUtilization = new PowerCableData4SpeedUtilization(
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications
                        .AssumedOrSelectedMotorCableLength?.Value,
                    motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData
                        .DefaultResistancePerMeter?.Value,
                    input.AuxiliaryInterfaces.PowerCableInfoProvider);

                // Built from the terminal voltage, the motor's maximum speed and the
                // ambient-temperature curves, so it must come after the voltage and curve data are
                // resolved.
                var speedUtilizationCalculator = SpeedUtilizationFactory
                    .CreateCalculator(
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                        motorProductDataWithThermalParamsProvider.MotorProductData.BasicData.MotorTechnology,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.IsConverterIntegrated,
                        motorVoltageData4Dimensioning.MotorTerminalVoltage,
                        motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData.MaxSpeed.Value,
                        motorCurveAtAmbientTemperature, 
                        powerCableData4SpeedUtilization);

                // Combines the chosen derater with a fresh curve builder factory and the axis data
                // for adjusting curves to the environment.
                var motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(
                    new CurveBuilderFactory(), derater2Use, input.AuxiliaryInterfaces.AxisData);

                // The current map is null unless the motor series uses the current-map method, and
                // the stall current is null unless systemic gearbox data was loaded. Time curves
                // use an empty builder, and encoder safety checks use the primary order number and
                // the safety settings.
                var motorResultsCalculatorWithCurrentMap = new MotorResultsCalculator(
                    motorEnvironmentalAdjustments, 
                    considerCurrentsInCombinationVoltageRangeAnalysis, speedUtilizationCalculator, currentMap,
                    systemicDataAtGearboxInput?.StallCurrent,  
                    new TimeCurveBuilderEmpty(),
                    new MotorEncoderSafetyChecks(DbAdapterForMotor,
                        input.ConfigurationResultsProvider?.MotorPrimaryOrderNumber,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel),
                        null);
                
                // Information whether at least one brake was selected by the user
                var mechanicalBrakeRequired = input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

                /*all checks with all available information according to the motor*/
                cancelToken.ThrowIfCancellationRequested();
                // Central step: dimensioning context, motor and gearbox data with curves,
                // auxiliary checks and configuration go in; the geared-motor data and the loads at
                // the working point come back. The brake flags computed above control the brake
                // part of the check.
                var result4FrameSize = Shared.Motor.DomainServices.GearBoxCalculations.GearedMotorChecks
                    .CalculateSingleDirectlyGearedMotorData(
                    new Shared.Motor.DomainServices.GearedMotorStrategyImplementation.GearedMotorDimensioningContext(
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                        input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                        input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications, null,
                        motorVoltageData4Dimensioning, allLoadsAtMotor, motorFreqConvCombinations),
                    new GearedMotorDataAndCurves(gearBoxWithResults,
                        motorProductDataWithThermalParamsProvider.MotorProductData, motorRatedPoint.RatedTorque, null, mechanicalBrakeRequiredByConfigurationEngine,
                        (motorCurveAtAmbientTemperature, null, null)),
                    new AuxiliaryInterfaces(
                        new PortfolioSettingsChecks(), MotorDimSpecChecks,
                        input.AuxiliaryInterfaces.CheckMotorConverterCombination,
                        new FilterApplicatorEmpty(),
                        motorResultsCalculatorWithCurrentMap, input.AuxiliaryInterfaces.ConverterDataProvider,
                        input.AuxiliaryInterfaces.AxisData),
                    new ConfigurationData(useConfiguration: true, primaryMotorConfigurationConsequences, null, completePrimaryOrderNumber: motorPrimaryOrderNumber),
                    brakeCombinationAreEnabled, input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake, 
                    mechanicalBrakeRequired);

                // Holds the motor dimensioning data and the gearbox status, fit and service factor
                // read into the result below.
                var gearedMotorWithLoads = result4FrameSize.GearedMotorOrDriveSystemData;
                // May be null; the average speed below then falls back to 0.0.
                var allLoadsAtMotorAtWorkingPoint = result4FrameSize.LoadsOnMotor;
                cancelToken.ThrowIfCancellationRequested();

                // Example: with no loads at the working point, averageOutputSpeed is 0.0 and the
                // default VPM is computed for that speed.
                var averageOutputSpeed = allLoadsAtMotorAtWorkingPoint?.GetAverageWorkSpeed() ?? 0.0;
                // Default VPM from the motor's operational data, the average working speed and the
                // converter data.
                var defaultVPM = SimpleChecks.CalculateDefaultVPM(motorProductDataWithThermalParamsProvider.MotorProductData.OperationalData,
                    averageOutputSpeed, input.AuxiliaryInterfaces.ConverterDataProvider);

                // Motor currents are read through result4FrameSize directly, which is the same
                // object as gearedMotorWithLoads; SumOfInternalInertia.Value assumes the inertia
                // was set by the calculation.
                validationResult = new ValidateGearedMotorResult(
                    gearedMotorWithLoads.MotorCompleteDimensioningData.DimensioningStatus,
                    configurationResult,
                    gearedMotorWithLoads.GearBoxDimensioningStatus,
                    result4FrameSize.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MotorCurrents,
                    gearedMotorWithLoads.MotorCompleteDimensioningData.ProductData.OperationalData.StallCurrent,
                    gearedMotorWithLoads.MotorCompleteDimensioningData.RequiredOutputFrequency,
                    gearedMotorWithLoads.MotorCompleteDimensioningData.SumOfInternalInertia.Value,
                    gearedMotorWithLoads.GearboxFitsMotor,
                    gearedMotorWithLoads.OkServiceFactor,
                    electricalBrakingCheckResults: gearedMotorWithLoads.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
                    mechanicalBrakeCheckStatus: gearedMotorWithLoads.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData.MechanicalBrakeCheckStatus,
                    gearboxCategory: gearedMotorWithLoads.GearboxCategory,
                    planetaryGearboxResults: gearedMotorWithLoads.PlanetaryGearboxResults,
                    defaultVpm: defaultVPM,
                    gearBoxData: gearedMotorWithLoads.GearBoxData);
            }

            // Either the null-filled placeholder (input without a DataId) or the fully computed
            // result; error results leave Execute earlier.
            return validationResult;
        }

        /// <summary>
        /// Checks the input parameters.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Returns whether the input is valid, otherwise throws an exception.</returns>
        /// <exception cref="System.ArgumentNullException">dataId.</exception>
        private static bool CheckInputParameters(ValidateGearedMotorInput input)
        {
            // A null DataId or an empty base-type id gives false instead of an exception, so
            // Execute quietly returns its empty result.
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
                return false;

            // Throws when the DataId's base-type order number and the configured primary order
            // number do not fit together.
            CommonFunctions.ThrowOnBaseTypeAndArticleMismatch(
                input.DataId.GetBaseTypeOrderNumber(), input.ConfigurationResultsProvider.MotorPrimaryOrderNumber);
             
            // AmbientConditions is needed later for the derater and for the ambient temperature of
            // the curves, so its absence is rejected up front.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
                throw new System.ArgumentNullException(nameof(input));

            // Both spec sets are dereferenced without null checks later in Execute, which is why
            // either one being null throws here.
            if (input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications == null
                || input.PortfolioAndDimSpecSettings?.GearedSpecificDimSpecs == null)
                throw new System.ArgumentNullException(nameof(input));

            return true;
        }

        /// <summary>
        /// Tries to get the motor voltage data.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="motorVoltageInfo">The motor voltage info for the dedicated motor.</param>
        /// <param name="validateGearedMotorResultWithError">The validation result with error.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private bool TryGetMotorVoltageData(ValidateGearedMotorInput input, 
            out IMotorOrDriveSystemVoltageInformation motorVoltageInfo, 
            out ValidateGearedMotorResult validateGearedMotorResultWithError,
            CancellationToken cancelToken)
        {
            // Out parameters must be assigned on every path; the error result stays null only on
            // success.
            validateGearedMotorResultWithError = null;
            // Voltage information is resolved from the motor base type id together with the
            // converter data.
            motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(
                input.DataId.MotorBaseTypeId,
                input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);

            // No voltage info or an empty list of possible voltages is reported as a product
            // missing from the database.
            if (motorVoltageInfo == null || motorVoltageInfo.PossibleMotorVoltageData == null || motorVoltageInfo.PossibleMotorVoltageData.Count == 0)
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No valid motor voltage data could be gathered");
                validateGearedMotorResultWithError = ReturnWithProductNotInDBValidationError();
                return false;
            }

            // Fails only when every possible voltage entry lacks a converter series name; one
            // named entry is enough to go on.
            if(motorVoltageInfo.PossibleMotorVoltageData.All(x => string.IsNullOrEmpty(x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesName)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                validateGearedMotorResultWithError = ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError();
                return false;
            }

            // Checked after the series-name test, so when both conditions hold the
            // converter-series error is the one returned; as before, one entry with a real DC link
            // voltage lets validation continue.
            if(motorVoltageInfo.PossibleMotorVoltageData.All(x => double.IsNaN(x.DcLinkVoltage)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                validateGearedMotorResultWithError = ReturnWithDCLinkVoltageDataNotAvailableValidationError();
                return false;
            }

            // Success means at least one voltage entry with a series name and at least one with a
            // non-NaN DC link voltage, though not necessarily the same entry.
            return true;
        }

        /// <summary>
        /// Tries to get motor product data, gearbox data and motor curve data based on the input.
        /// </summary>
        /// <param name="input">The task service input.</param>
        /// <param name="motorVoltageInfo">The motor voltage information for the group motor.</param>
        /// <param name="motorProductDataWithThermalParameter">The motor product data with thermal parameters.</param>
        /// <param name="gearBoxProductData">The gear box product data.</param>
        /// <param name="motorCurveDataContent">The motor curve data content.</param>
        /// <param name="currentMap">The current map of dedicated motor OrderNo./Type and ShortOptions.</param>
        /// <param name="systemicDataAtGearboxInput">The systemic data at gearbox input.</param>
        /// <param name="validateGearedMotorResultWithError">The validation result with error.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private bool TryGatherRequiredProductData(ValidateGearedMotorInput input, IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            out MotorProductDataWithThermalParameter motorProductDataWithThermalParameter,
            out GearBoxProductData gearBoxProductData, out IMotorCurveDataContent motorCurveDataContent, out List<CurrentPointInCurrentMap> currentMap,
            out SystemicDataAtGearboxInput systemicDataAtGearboxInput, out ValidateGearedMotorResult validateGearedMotorResultWithError, CancellationToken cancelToken)
        {
            // All outs are preset so every early return is valid; currentMap starts as an empty
            // list, so failures before the current-map step leave it empty rather than null.
            motorProductDataWithThermalParameter = null;
            gearBoxProductData = null;
            motorCurveDataContent = null;
            currentMap = new List<CurrentPointInCurrentMap>();
            systemicDataAtGearboxInput = null;
            validateGearedMotorResultWithError = null;

            // The motor is looked up by DataId with the chosen voltage info, dimensioning specs,
            // motor solution and standard supply system.
            var motorProductData = MotorQueryHelper.FetchMotorProduct(DbAdapterForMotor, input.DataId, motorVoltageInfo,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                cancelToken);

            // A missing motor maps to the product-not-in-database error, the same status used for
            // a missing gearbox or missing curves.
            if (motorProductData == null)
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No valid motor product data could be found");
                validateGearedMotorResultWithError = ReturnWithProductNotInDBValidationError();
                return false;
            }

            // Operational data is required for rated speed, torque, frequency and connection
            // below, so its absence ends the lookup with the operational-data error.
            if(motorProductData.IsOperationalDataAvailable == false)
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No valid motor operational data could be found");
                validateGearedMotorResultWithError = ReturnWithOperationalDataNotAvailable();
                return false;
            }

            // The thermal parameter is not null-checked here; it is only bundled with the product
            // data and used by the curve lookup.
            var motorThermalParameter = DbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);

            // This bundle is what Execute, the derater helper and the thermal-model switch work
            // with.
            motorProductDataWithThermalParameter = new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameter);

            // The gearbox is looked up by its full order number together with the mounting
            // position and lubricant type from the specs.
            gearBoxProductData = DbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId.GearboxFullOrderNo,
                input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);

            // Without a gearbox the combination cannot be validated, so the
            // product-not-in-database error is returned.
            if (gearBoxProductData == null)
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No valid gearbox product data could be found");
                validateGearedMotorResultWithError = ReturnWithProductNotInDBValidationError();
                return false;
            }

            // derive the correct motor voltage for the curve and current data
            var motorVoltageData4Dimensioning = motorVoltageInfo.GetVoltageDataForDimensioning(
                motorProductData.OperationalData.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // Curves are taken at the ambient temperature from the conditions and at the terminal
            // voltage chosen for dimensioning.
            motorCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider,
                motorProductDataWithThermalParameter, gearBoxProductData,
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                motorVoltageData4Dimensioning.MotorTerminalVoltage);

            // Null curves are reported with the product-not-in-database status, not a separate
            // curve error.
            if (motorCurveDataContent == null)
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No valid curves could be found (missing thermal parameters?)");
                validateGearedMotorResultWithError = ReturnWithProductNotInDBValidationError();
                return false;
            }
             
            // Reset to null so that the current map is null, not empty, for motors that do not use
            // the current-map calculation method.
            currentMap = null;
            // Current map calculation model: Get the current map depending on the article that was already determined to be available.
            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
            {
                // The operational frequency is cast to int, which drops any fractional part: 50.0
                // gives 50 and 87.5 gives 87. The converter series id may be null.
                currentMap = DbAdapterForMotor.GetCurrentMap4Motor(motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                    motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                    motorProductData.OperationalData.Connection, (int)(motorProductData.OperationalData.Frequency!.Value),
                    motorVoltageData4Dimensioning.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);                
            }

            systemicDataAtGearboxInput = null;
            // Only planetary direct-gearbox motors with systemic data need the combined
            // motor-gearbox data; for all others systemicDataAtGearboxInput stays null.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData)
            {
                (var systemicDataIn, var systemicDataOut) = SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(
                    motorProductData.DataId.GetBaseTypeOrderNumber(),
                    motorProductData.DataId.GetBaseTypeShortOptions(),
                    gearBoxProductData.GeneralData.Id,
                    gearBoxProductData.MechanicalData.Ratio,
                    motorVoltageData4Dimensioning.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                    motorProductData.OperationalData.ReferenceVoltage.Value,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);

                // Only the input-side part of the tuple is kept; the output-side part is not used
                // here.
                systemicDataAtGearboxInput = systemicDataIn;

                // For this motor type a missing combination record is treated as missing
                // operational data and stops validation.
                if (systemicDataAtGearboxInput == null)
                {
                    SizerLogger?.Info("VS_ValidateGearedMotor-- No combination data for motor + gearbox could be found");
                    validateGearedMotorResultWithError = ReturnWithOperationalDataNotAvailable();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets motor freq conv combination possibilities
        /// </summary>
        private List<MotorFreqConvCombinationData> GetMotorFreqConvCombinations(MotorProductData motorProductData, int? selectedFcSeriesId)
        {
            // Without a converter series or a motor there is nothing to query, so an empty list
            // with zero capacity is returned.
            if (!selectedFcSeriesId.HasValue || motorProductData == null)
            {
                return new List<MotorFreqConvCombinationData>(0);
            }

            // get the possible motor and converter combinations according to the configuration requirements and portfolio settings
            return DbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(motorProductData.BasicData.SeriesId,
                selectedFcSeriesId.Value);
        }

        /// <summary>
        /// Indicates that the assumed freq. conv. series Id is not available to obtain freq. conv. data.
        /// </summary>
        /// <returns>ValidateGearedMotorResult containing validation with error information</returns>
        private ValidateGearedMotorResult ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError()
        {
            // Marks all environment, mains, constraint, load, portfolio and spec statuses as
            // Error; it differs from the operational-data error in the last two positional
            // statuses, here Error then Irrelevant.
            return new ValidateGearedMotorResult(
                            dimensioningStatus: new MotorDimensioningStatus(
                                new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Error, ValidationResult.Error),
                                new MotorDimensioningStatusMains(ValidationResult.Error, ValidationResult.Error, ValidationResult.Error),
                                new MotorDimensioningStatusConstraints(ValidationResult.Error),
                                new MotorDimensioningStatusLoadMotor(ValidationResult.Error),
                                new MotorDimensioningStatusPortfolioSettings(ValidationResult.Error),
                                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Error),
                                ValidationResult.Irrelevant,
                                ValidationResult.Error,
                                ValidationResult.Irrelevant));
        }

        /// <summary>
        /// Indicates that the DC link voltage data isn't available for the dedicated motor.
        /// </summary>
        /// <returns>ValidateGearedMotorResult containing validation with error information</returns>
        private static ValidateGearedMotorResult ReturnWithDCLinkVoltageDataNotAvailableValidationError()
        {
            // Same as the converter-series error except that the third mains status is Irrelevant
            // instead of Error.
            return new ValidateGearedMotorResult(
                            dimensioningStatus: new MotorDimensioningStatus(
                                new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Error, ValidationResult.Error),
                                new MotorDimensioningStatusMains(ValidationResult.Error, ValidationResult.Error, ValidationResult.Irrelevant),
                                new MotorDimensioningStatusConstraints(ValidationResult.Error),
                                new MotorDimensioningStatusLoadMotor(ValidationResult.Error),
                                new MotorDimensioningStatusPortfolioSettings(ValidationResult.Error),
                                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Error),
                                ValidationResult.Irrelevant,
                                ValidationResult.Error,
                                ValidationResult.Irrelevant));
        }
        
        /// <summary>
        /// Indicates that no valid product data could be found in the database.
        /// </summary>
        /// <returns>ValidateGearedMotorResult containing validation with error information</returns>
        private static ValidateGearedMotorResult ReturnWithProductNotInDBValidationError()
        {
            // Uses default-constructed sub-statuses and sets only the last positional status to
            // Error, unlike the other builders, which mark every sub-status as Error.
            return new ValidateGearedMotorResult(
                            dimensioningStatus: new MotorDimensioningStatus(
                                new MotorOrGearboxDimensioningStatusEnvironment(),
                                new MotorDimensioningStatusMains(),
                                new MotorDimensioningStatusConstraints(),
                                new MotorDimensioningStatusLoadMotor(),
                                new MotorDimensioningStatusPortfolioSettings(),
                                new MotorDimensioningStatusDimensioningSpecs(),
                                ValidationResult.Irrelevant,
                                ValidationResult.Irrelevant,
                                ValidationResult.Error));
        }

        /// <summary>
        /// Indicates that no valid operational of the motor or its combination with other object is not available
        /// </summary>
        /// <returns>ValidateGearedMotorResult containing validation with error information</returns>
        private static ValidateGearedMotorResult ReturnWithOperationalDataNotAvailable()
        {
            // Same sub-statuses as the converter-series error but with the last two positional
            // statuses swapped to Irrelevant then Error, the same final pair as the
            // product-not-in-database error.
            var dimensioningStatus = new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Error, ValidationResult.Error),
                new MotorDimensioningStatusMains(ValidationResult.Error, ValidationResult.Error, ValidationResult.Error),
                new MotorDimensioningStatusConstraints(ValidationResult.Error),
                new MotorDimensioningStatusLoadMotor(ValidationResult.Error),
                new MotorDimensioningStatusPortfolioSettings(ValidationResult.Error),
                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Error),
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Error);

            // Passed by name as null so that the result explicitly carries no default VPM for this
            // error.
            DefaultVPM _defaultVPM  = null;
            return new ValidateGearedMotorResult(dimensioningStatus,
                null, null, null, null, null, null, null, null, null, defaultVpm: _defaultVPM);
        }
    }
}
