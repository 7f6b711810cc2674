/*
 * Builds a detailed dimensioning result for one combination of a motor base type and a gearbox
 * full order number. Execute checks the input, resolves the motor voltage information and, when
 * configuration is used, reads the configuration result. GatherRequiredProducts then loads every
 * product record the calculation needs into one tuple. HandleNotAvailableProducts returns a
 * reduced result when the motor, the gearbox, operational data or systemic gearbox data is
 * missing. Otherwise CalculateGearedMotorDetails builds curves, loads and calculators, runs the
 * gearbox and geared motor checks, and assembles printing, configuration, integrated component and
 * regenerative power data into the result. The injected adapters and providers are kept in
 * get-only properties that all private helpers share.
 */
using Type = Shared.Motor.DomainModel.Enums.Type;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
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
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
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
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails {
    /// <summary>
    /// The base class is parameterised with the input and result types, and Execute is the override
    /// it calls; besides the infrastructure passed to the base, the class holds only the injected
    /// collaborators.
    /// </summary>
    public class GetGearedMotorDetailsServiceJob : ServiceJobExBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> {
        /// <summary>
        /// Motor database access serves many steps: the motor fetch, thermal parameters, gearbox,
        /// alternative motor, fluctuation-voltage motor, brakes and current map lookups. The same
        /// adapter is also handed to the encoder safety checks and the integrated components
        /// helper.
        /// </summary>
        private IDBAdapterForMotors DbAdapterForMotor { get; }
        /// <summary>
        /// Consulted only for the series-level flag that says whether current calculation is
        /// allowed.
        /// </summary>
        private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
        /// <summary>
        /// System constraint access serves the successor product lookup and both motor/frequency
        /// converter combination queries in CalculateGearedMotorData.
        /// </summary>
        private IDBAdapterForSysConstr DbAdapterForSysConstraints { get; }
        /// <summary>
        /// Supplies the gearbox check object, built from the geared dimensioning specs, portfolio
        /// settings and load provider, before the geared motor checks run.
        /// </summary>
        private IGearboxChecksFactory GearboxChecksFactory { get; }
        /// <summary>
        /// Curve data source for the main, alternative and supply-fluctuation motor curves, and
        /// also handed to the integrated components helper.
        /// </summary>
        private IMotorCurveDataProvider MotorCurveDataProvider { get; }
        /// <summary>
        /// Used to pick the derater for the ambient conditions and passed on to the integrated
        /// components helper.
        /// </summary>
        private IDeraterFactoryProvider DeraterFactoryProvider { get; }
        /// <summary>
        /// Turns motor rated values, or systemic gearbox rated values when present, into the rated
        /// point used for the load query and the geared motor checks.
        /// </summary>
        private IRatedPointProvider RatedPointProvider { get; }
        /// <summary>
        /// Called once in Execute before any product is fetched, because the motor lookup depends
        /// on the voltage information; it is also passed to the integrated components helper.
        /// </summary>
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        /// <summary>
        /// Passed unchanged into the auxiliary interfaces of the geared motor checks.
        /// </summary>
        public IMotorDimSpecChecks MotorDimSpecChecks { get; }
        /// <summary>
        /// Passed unchanged into the gearbox check as its dimensioning specification checks.
        /// </summary>
        public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }
        /// <summary>
        /// Queried only when the gearbox portfolio marks the motor as a planetary direct gearbox
        /// motor with systemic data.
        /// </summary>
        private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }
        /// <summary>
        /// Creates the speed utilization calculator that the motor results calculator uses.
        /// </summary>
        private ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

        /// <summary>
        /// Each injected dependency is stored as given, and the service infrastructure goes to the
        /// base constructor.
        /// </summary>
        public GetGearedMotorDetailsServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForMotors dbAdapterForMotor,
            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            IDBAdapterForSysConstr dbAdapterForSysConstraints,
            IGearboxChecksFactory gearboxChecksFactory,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IRatedPointProvider ratedPointProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IGearboxDimSpecChecks gearboxDimSpecChecks,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider, ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
            : base(serviceInfrastructure) {
            DbAdapterForMotor = dbAdapterForMotor;
            DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            DbAdapterForSysConstraints = dbAdapterForSysConstraints;
            GearboxChecksFactory = gearboxChecksFactory;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            RatedPointProvider = ratedPointProvider;
            MotorDimSpecChecks = motorDimSpecChecks;
            GearboxDimSpecChecks = gearboxDimSpecChecks;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            SpeedUtilizationFactory = speedUtilizationFactory;
        }

        /// <summary>
        /// There are four outcomes: a placeholder result when ids are missing, a data-id-only
        /// result when no voltages exist, a reduced result from HandleNotAvailableProducts, or the
        /// full calculation. Invalid settings make CheckInputParameters throw instead of returning.
        /// </summary>
        public override GetGearedMotorDetailsResult Execute(
            GetGearedMotorDetailsInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken) {
            // Progress is modelled as a single unit, so both reports below send the value 1.
            const double progressMax = 1d;

            // Progress is reported once here and once after the calculation, with the same value
            // both times.
            progress?.Report((int)progressMax, cancelToken);

            // This placeholder is returned only when CheckInputParameters says the ids are
            // missing; later paths replace it.
            var serviceResult = new GetGearedMotorDetailsResult(null, null, false);

            //Check, if all mandatory fields are filled
            if (!CheckInputParameters(input)) {
                // A missing data id or gearbox order number ends the job with the placeholder,
                // while missing settings objects throw from CheckInputParameters instead.
                return serviceResult;
            }

            // The configured primary order number is read through null-conditionals, so without a
            // configuration provider the lookup receives null. The resulting flag travels into
            // every later result, early ones included.
            var hasSuccessorProduct = SuccessorProductHelper.HasSuccessorProduct(DbAdapterForSysConstraints, input.ConfigurationRelatedData?.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber);

            // Voltage information depends only on the motor base type and the converter provider.
            // It must exist before GatherRequiredProducts, which fetches the motor by these
            // voltages.
            var motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.DataId.MotorBaseTypeId, input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);

            //If no voltages available, return immediately
            if (motorVoltageInfo == null) {
                // No voltages means no motor can be resolved, so the data id is returned with the
                // negative flag and the successor flag.
                return new GetGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
            }

            ConfigurationEngineServiceResult configurationResult = null;
            string completeMotorOrderNumber = null;

            // ConfigurationRelatedData is dereferenced directly here; CheckInputParameters has
            // already dereferenced it for the same flag.
            if (input.ConfigurationRelatedData.UseConfiguration) {
                // The configuration result is fetched once and shared by product gathering, the
                // gearbox check, brake consistency and the change determination.
                configurationResult = input.ConfigurationRelatedData.MotorConfigurationResultsProvider.GetConfigurationResult(cancelToken);
                completeMotorOrderNumber = input.ConfigurationRelatedData.MotorConfigurationResultsProvider.MotorPrimaryOrderNumber;
            }

            // Cancellation is checked between the expensive stages, so a cancel stops the job
            // before database-heavy gathering starts.
            cancelToken.ThrowIfCancellationRequested();

            // The returned value tuple is never null itself; missing products show up as null
            // members, filled as far as GatherRequiredProducts got before stopping.
            var requiredProductsTuple = GatherRequiredProducts(input, cancelToken, motorVoltageInfo, configurationResult);

            cancelToken.ThrowIfCancellationRequested();

            // The voltage data is resolved again here with the fetched motor's converter series
            // id. The null-conditionals pass a null series id when the motor or its operational
            // data is missing, so the fallback results still get voltage data.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                requiredProductsTuple.MotorProductDataWithThermalParameter?.MotorProductData?.OperationalData?.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // The checks run in a fixed order and the first failing one decides the reduced
            // result. On success the out value is a throwaway placeholder and the full calculation
            // overwrites it.
            if (HandleNotAvailableProducts(input, requiredProductsTuple.MotorProductDataWithThermalParameter, requiredProductsTuple.GearBoxProductData, requiredProductsTuple.systemicDataAtGearbox.SystemicDataAtGearboxInput, motorVoltageData, hasSuccessorProduct, out serviceResult)) {
                return serviceResult;
            }

            // Reached only with a motor that has operational data and a gearbox, plus systemic
            // input when the portfolio requires it.
            serviceResult = CalculateGearedMotorDetails(input, requiredProductsTuple, motorVoltageData, configurationResult, completeMotorOrderNumber, hasSuccessorProduct, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            // This second report happens only when the calculation completes without cancellation
            // or exception.
            progress?.Report((int)progressMax, cancelToken);

            return serviceResult;
        }

        /// <summary>
        /// Relies on HandleNotAvailableProducts having passed, because the motor's operational data
        /// and the gearbox are dereferenced without null checks. It builds curves, then the rated
        /// point and loads, then the calculators. CalculateGearedMotorData runs the checks, and the
        /// outputs of that dimensioning feed the printing, configuration-change and
        /// integrated-component data.
        /// </summary>
        private GetGearedMotorDetailsResult CalculateGearedMotorDetails(
            GetGearedMotorDetailsInput input,
            (MotorProductDataWithThermalParameter MotorProductDataWithThermalParameter, GearBoxProductData GearBoxProductData, MotorProductDataWithThermalParameter alternativeMotorProductDataWithThermalParameter, MotorProductDataWithThermalParameter productDataForMaxSupSysWithThermalParameter,
                MechanicalBrakeProductData mechBrakeProdData, MechanicalBrakeProductData mechBrakeProdDataRelatedToStandards, List<CurrentPointInCurrentMap> currentMap, (SystemicDataAtGearboxInput SystemicDataAtGearboxInput, SystemicDataAtGearboxOutput SystemicDataAtGearboxOutput) systSyemicDataAtGearbox)
                requiredProductsTuple,
            MotorVoltageData motorVoltageData,
            ConfigurationEngineServiceResult configurationResult,
            string completeMotorOrderNumber,
            bool hasSuccessorProduct,
            CancellationToken cancelToken) {
            // Three curve sets are built: the main motor, the alternative motor (null without one)
            // and the motor at the fluctuation voltage (null without supply fluctuations).
            var curveContentsTuple = GetMotorCurveDataContents(
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature,
                requiredProductsTuple.MotorProductDataWithThermalParameter,
                requiredProductsTuple.GearBoxProductData,
                requiredProductsTuple.alternativeMotorProductDataWithThermalParameter,
                requiredProductsTuple.productDataForMaxSupSysWithThermalParameter,
                motorVoltageData);

            // Manufacturer info is fetched before the curve check because the fallback result
            // below needs it.
            var manufacturerInfo = input.AuxiliaryInterfaces.AxisData.GetMotorSeriesManufacturerInfo(
                requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.BasicData.SeriesId);

            // Missing main curve data is treated like missing operational data: product-only data
            // is returned and no dimensioning is attempted.
            if (curveContentsTuple.Item1 == null) {
                return ReturnWithOperationalDataNotAvailable(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.GearboxCategory,
                    input.DataId,
                    requiredProductsTuple.MotorProductDataWithThermalParameter,
                    requiredProductsTuple.GearBoxProductData,
                    motorVoltageData,
                    manufacturerInfo,
                    hasSuccessorProduct);
            }

            // Local alias of the injected rated point provider.
            var ratedPointProvider = RatedPointProvider;

            // The motor's rated speed and torque are always passed. The systemic N1 and M1 values
            // become null when there is no systemic input, because the null-conditional covers the
            // whole member chain. The planetary systemic flag lets the provider choose between the
            // two sets.
            var MotorRatedPoint = ratedPointProvider.GetMotorRatedPoint(requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OperationalData.RatedSpeed.Value, requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OperationalData.RatedTorque.Value, requiredProductsTuple.systSyemicDataAtGearbox.SystemicDataAtGearboxInput?.RatedSpeedN1.Value, requiredProductsTuple.systSyemicDataAtGearbox.SystemicDataAtGearboxInput?.RatedTorqueM1.Value, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData);

            // Loads are queried at the gearbox stage for the chosen rated point, and the most
            // asymmetric load set is returned. The thermal model switch on the motor and gearbox
            // pair is forwarded; the null argument is passed as is.
            var allLoadsAtStage = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(
                MotorRatedPoint.RatedTorque, 
                MotorRatedPoint.RatedSpeed,
                    requiredProductsTuple.GearBoxProductData, null, Shared.Motor.DomainModel.ThermalModelSwitch.UseThermalModel(requiredProductsTuple.MotorProductDataWithThermalParameter, requiredProductsTuple.GearBoxProductData));

            // The derater is chosen from the motor, the gearbox and the ambient conditions of the
            // portfolio settings.
            var derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, requiredProductsTuple.MotorProductDataWithThermalParameter, requiredProductsTuple.GearBoxProductData, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

            // A series-level flag passed into the motor results calculator to enable or suppress
            // current results.
            var currentCalculationAllowed = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.BasicData.SeriesId);

            // The cable length and the default resistance per meter may both be null when not
            // specified; the cable info provider is passed alongside.
            var powerCableDataForSpeedUtilization = new PowerCableData4SpeedUtilization(
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.AssumedOrSelectedMotorCableLength?.Value,
                requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OperationalData.DefaultResistancePerMeter?.Value,
                input.AuxiliaryInterfaces.PowerCableInfoProvider);

            // The calculator variant depends on motor solution, motor technology, integrated
            // converter and terminal voltage. It uses only the main curve data and the motor's
            // maximum speed, which must be set.
            var speedUtilizationCalculator = SpeedUtilizationFactory.CreateCalculator(
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.BasicData.MotorTechnology,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.IsConverterIntegrated,
                motorVoltageData.MotorTerminalVoltage,
                requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OperationalData.MaxSpeed.Value,
                curveContentsTuple.Item1,
                powerCableDataForSpeedUtilization);
        
            // A fresh curve builder factory is combined with the chosen derater and the axis data
            // to adjust curves for the environment.
            var motorEnvironmentalAdjustments= new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater2Use, input.AuxiliaryInterfaces.AxisData);
            
            // The results calculator receives the current map (null unless the motor uses
            // current-map calculation) and the systemic stall current (null without systemic
            // input). Encoder safety checks use the configured primary order number, which is null
            // without a configuration provider.
            var motorResultsCalculator = new MotorResultsCalculator(motorEnvironmentalAdjustments, 
                currentCalculationAllowed,
                speedUtilizationCalculator,
                requiredProductsTuple.currentMap,
                requiredProductsTuple.systSyemicDataAtGearbox.Item1?.StallCurrent,
                new Shared.Motor.DomainServices.LoadCalculations.TimeCurveBuilder(),
                new MotorEncoderSafetyChecks(
                    DbAdapterForMotor,
                    input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel), 
                input.LoadRelatedData.LoadDataProvider);

            // Runs the gearbox check and the geared motor checks in one call; the returned object
            // carries both the dimensioned data and the loads transferred to the motor.
            var gearedMotorOrDriveSystemData = CalculateGearedMotorData(
                input,
                allLoadsAtStage,
                (requiredProductsTuple.GearBoxProductData, requiredProductsTuple.MotorProductDataWithThermalParameter, MotorRatedPoint, requiredProductsTuple.alternativeMotorProductDataWithThermalParameter?.MotorProductData, requiredProductsTuple.mechBrakeProdData),
                motorVoltageData,
                configurationResult,
                completeMotorOrderNumber,
                motorResultsCalculator,
                curveContentsTuple,
                cancelToken);

            var gearedMotorOrDriveSystemDataWithDetails = gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData;

            // Loads at the motor side, reused for the field weakening factor and the regenerative
            // powers.
            var loadsOnMotor = gearedMotorOrDriveSystemData.LoadsOnMotor;

            // Motor currents computed during dimensioning, carried into the wrapped data below.
            var motorCurrentsForLoads = gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MotorCurrents;

            //Calculation of FWF
            var FieldWeakeningFactor = MotorFieldWeakeningFactorCalculator.CalculateFieldWeakeningFactor(requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData, gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData, loadsOnMotor, motorVoltageData.DcLinkVoltage);

            // The wrapped data combines the dimensioning data, motor currents and field weakening
            // factor, and feeds both the systemic extension and the printing helper.
            var vivSizerDataAndUiDataForPrintingHelper = new GearedMotorOrDriveSystemData(gearedMotorOrDriveSystemDataWithDetails, motorCurrentsForLoads, FieldWeakeningFactor);

            // Called even without systemic data; the null input and output are then passed through
            // to the systemic printing calculation.
            var motorForSimoGear = ExtendWithMotorGearBoxCombinationData(vivSizerDataAndUiDataForPrintingHelper, requiredProductsTuple.systSyemicDataAtGearbox.SystemicDataAtGearboxInput, requiredProductsTuple.systSyemicDataAtGearbox.SystemicDataAtGearboxOutput);

            //create parameter boundaries
            var motorCatalogData = GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData, gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData);

            // The series name comes from the product data inside the dimensioning result, not from
            // a separate lookup.
            var motorSeriesName = gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName;

            // The order number includes short options as produced by the geared motor checks.
            var motorOrderNumber = gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.OrdernumberInclShortOptions;

            //Service job specific output parameters
            var resultIsRatedSpeedLimitedByVectorControl = SimpleChecks.IsSpeedLimitedDueToVectorControl(input.AuxiliaryInterfaces.AxisData,input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.SelectedControlMode);

            //Determine Simo Gear data for printing
            var SimoGearInfoForPrinting = SimoGearDataForPrinting(requiredProductsTuple.MotorProductDataWithThermalParameter, requiredProductsTuple.GearBoxProductData, gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData, requiredProductsTuple.currentMap);

            // The same thermal model switch used for the load query, repeated so the result
            // reports it.
            var thermalModelIsUsed = DomainModel.ThermalModelSwitch.UseThermalModel(requiredProductsTuple.MotorProductDataWithThermalParameter, requiredProductsTuple.GearBoxProductData);

            // Configuration consequences are extracted again from the same result; with
            // configuration off the dictionary argument is null.
            var motorConfigurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(configurationResult?.PrimaryConsequenceDictionary);

            // Stays null when configuration is off, so the result reports no configuration
            // changes.
            MotorConfigChanges motorConfigurationChanges = null;
            if (input.ConfigurationRelatedData.UseConfiguration) {
                // The selected motor, gearbox and brakes are compared against the configuration
                // consequences and the radial force from the load provider.
                motorConfigurationChanges =
                    MotorConfigChangesDeterminator.DetermineConfigChanges(
                        requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData,
                        requiredProductsTuple.GearBoxProductData, requiredProductsTuple.mechBrakeProdData,
                        requiredProductsTuple.mechBrakeProdDataRelatedToStandards,
                        input.LoadRelatedData.LoadDataProvider.GetRadialForce(),
                        motorConfigurationConsequences);
            }

            // The two order number collections of the load distribution count as equal regardless
            // of element order.
            bool isLoadDistributionConfigurationAndCalculationEqual = input.LoadDistributionMotorOrderNumbers.Item1.EqualsIgnoreOrder(input.LoadDistributionMotorOrderNumbers.Item2);
            // Copied from the input unchanged into the result.
            LoadDistributionType loadDistributionType = input.LoadDistributionType;

            // The configured complete order number takes precedence. Without it, the product's
            // order number and short options are merged into one string.
            var motorOrderNumberAndShortOptions = completeMotorOrderNumber ?? OrderNumberOperations.GetOrderNumberAndShortOptions(requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions); 
            
            // The helper is bound to this job's cancellation token and shares its adapter and
            // providers.
            var integratedComponentsHelper = new IntegratedComponentsHelper(DbAdapterForMotor, MotorCurveDataProvider, DeraterFactoryProvider, cancelToken);

            // The largest x value of the adjusted maximum curve is passed along with the order
            // number, voltage determinator and motor connection.
            var integratedComponentsData = integratedComponentsHelper.GetIntegratedComponentsData(
                motorOrderNumberAndShortOptions,
                MotorVoltageDeterminator,
                input.AuxiliaryInterfaces.ConverterDataProvider,
                input.DataId.MotorConnection,
                input.PortfolioAndDimSpecSettings,
                gearedMotorOrDriveSystemData.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxX());

            // Regenerative powers are derived from portfolio settings, the configuration flag, the
            // motor product and the motor-side loads.
            var motorRegenerativePowers = CommonFunctions.GetMotorRegenerativePowers(
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings, input.ConfigurationRelatedData.UseConfiguration,
                requiredProductsTuple.MotorProductDataWithThermalParameter.MotorProductData, loadsOnMotor);

            // Finally, create and return the result 
            return new GetGearedMotorDetailsResult(
                motorOrderNumber, motorSeriesName, motorVoltageData, motorCatalogData, motorForSimoGear, input.DataId, motorConfigurationConsequences, resultIsRatedSpeedLimitedByVectorControl, 
                true, true, hasSuccessorProduct, SimoGearInfoForPrinting, thermalModelIsUsed, motorConfigurationChanges,
                isLoadDistributionConfigurationAndCalculationEqual, loadDistributionType, 
                integratedComponentsData, 
                motorRegenerativePowers);
        }

        /// <summary>
        /// Each of the three curve sets uses the same gearbox, supply system and ambient
        /// temperature, so the sets differ only in motor data and voltage.
        /// </summary>
        private (IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent alternativeMotorCurveDataContent, IMotorCurveDataContent productDataForMaxSupSysCurveDataContent) 
            GetMotorCurveDataContents(StandardSupplySystem standardSupplySystem, int ambientTemperature, MotorProductDataWithThermalParameter motorProductDataWithThermalParameter,
                GearBoxProductData gearBoxProductData, MotorProductDataWithThermalParameter alternativeMotorProductDataWithThermalParameter,
                MotorProductDataWithThermalParameter motorProductDataWithThermalParameterWithStf, IMotorOrDriveSystemVoltageData motorVoltageData) {
            // The main curve uses the motor terminal voltage; a null result here triggers the
            // reduced result in the caller.
            var localMotorCurveData = MotorCurveDataHelper.GetMotorCurveData(
                MotorCurveDataProvider,
                motorProductDataWithThermalParameter,
                gearBoxProductData,
                standardSupplySystem,
                ambientTemperature,
                motorVoltageData.MotorTerminalVoltage);

            // Stays null when no alternative motor was fetched, i.e. outside the
            // additive-manufacturing case.
            IMotorCurveDataContent alternativeMotorCurveDataContent = null;

            // The alternative motor is evaluated at the same terminal voltage as the main motor.
            if (alternativeMotorProductDataWithThermalParameter != null) {
                alternativeMotorCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(
                    MotorCurveDataProvider,
                    alternativeMotorProductDataWithThermalParameter,
                    gearBoxProductData,
                    standardSupplySystem,
                    ambientTemperature,
                    motorVoltageData.MotorTerminalVoltage);
            }

            // Stays null when the supply has no fluctuations.
            IMotorCurveDataContent prodDataForMaxSupSysCurveDataContent = null;

            // Fluctuation curves are evaluated at the dedicated fluctuation voltage instead of the
            // terminal voltage.
            if (motorVoltageData.HasSupplyFluctuations) {
                // Product data loaded for the fluctuation voltage is used only if it has curves;
                // otherwise the main motor's product data is evaluated at the fluctuation voltage.
                var stfData = motorProductDataWithThermalParameterWithStf?.MotorProductData?.Curves == null ? motorProductDataWithThermalParameter : motorProductDataWithThermalParameterWithStf;

                prodDataForMaxSupSysCurveDataContent = MotorCurveDataHelper.GetMotorCurveData(
                    MotorCurveDataProvider,
                    stfData,
                    gearBoxProductData,
                    standardSupplySystem,
                    ambientTemperature,
                    motorVoltageData.VoltageForCurveWithFluctuations);
            }

            // The tuple order matters: the caller checks Item1 and passes the whole tuple into the
            // geared motor checks.
            return (localMotorCurveData, alternativeMotorCurveDataContent, prodDataForMaxSupSysCurveDataContent);
        }

        /// <summary>
        /// Extracts logic of checking the do to not available products
        /// </summary>
        private static bool HandleNotAvailableProducts(GetGearedMotorDetailsInput input, 
            MotorProductDataWithThermalParameter motorProductDataWithThermalParameter, 
            GearBoxProductData gearBoxProductData, 
            SystemicDataAtGearboxInput systemicDataAtGearboxInput, 
            MotorVoltageData motorVoltageData, 
            bool hasSuccessorProduct,
            out GetGearedMotorDetailsResult serviceResult) {
            // The checks run in order: motor, gearbox, operational data, then systemic data. The
            // first two produce a data-id-only result, the last two a product-only result. For
            // example, a motor without operational data but with a gearbox gets the product-only
            // result.
            if (motorProductDataWithThermalParameter == null || motorProductDataWithThermalParameter.MotorProductData == null) {
                serviceResult = new GetGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
                return true;
            }

            if (gearBoxProductData == null) {
                serviceResult = new GetGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
                return true;
            }

            // Manufacturer info is fetched only after both products are known to exist, because it
            // needs the series id.
            var manufacturerInfo = input.AuxiliaryInterfaces.AxisData.GetMotorSeriesManufacturerInfo(
                motorProductDataWithThermalParameter.MotorProductData.BasicData.SeriesId);

            // The motor and gearbox exist but no operational data does, so catalog-style data is
            // returned without dimensioning.
            if (!motorProductDataWithThermalParameter.MotorProductData.IsOperationalDataAvailable) {
                serviceResult = ReturnWithOperationalDataNotAvailable(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.GearboxCategory,
                    input.DataId,
                    motorProductDataWithThermalParameter,
                    gearBoxProductData,
                    motorVoltageData,
                    manufacturerInfo,
                    hasSuccessorProduct);
                return true;
            }

            // A planetary systemic gearbox motor for which the provider returned no systemic input
            // cannot be dimensioned, so the product-only result is returned.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData && systemicDataAtGearboxInput == null) {
                serviceResult = ReturnWithOperationalDataNotAvailable(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.GearboxCategory,
                    input.DataId,
                    motorProductDataWithThermalParameter,
                    gearBoxProductData,
                    motorVoltageData,
                    manufacturerInfo,
                    hasSuccessorProduct);
                return true;
            }

            // A false return means that the caller ignores this placeholder and proceeds with the
            // calculation.
            serviceResult = new GetGearedMotorDetailsResult(null, null, hasSuccessorProduct);
            return false;
        }

        /// <summary>
        /// Extracts logic of getting the motor, gearbox, alternative motor and maximum supply system data
        /// </summary>
        private (MotorProductDataWithThermalParameter MotorProductDataWithThermalParameter, GearBoxProductData GearBoxProductData, MotorProductDataWithThermalParameter alternativeMotorProductDataWithThermalParameter, MotorProductDataWithThermalParameter productDataForMaxSupSysWithThermalParameter,
                MechanicalBrakeProductData mechBrakeProdData, MechanicalBrakeProductData mechBrakeProdDataRelatedToStandards, List<CurrentPointInCurrentMap> currentMap, (SystemicDataAtGearboxInput SystemicDataAtGearboxInput, SystemicDataAtGearboxOutput SystemicDataAtGearboxOutput) systemicDataAtGearbox)
            GatherRequiredProducts(
                GetGearedMotorDetailsInput input,
                CancellationToken cancelToken, 
                IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
                ConfigurationEngineServiceResult configurationResult)
        {
            // The motor is resolved from the data id, the voltage information, dimensioning specs,
            // motor solution and standard supply system; null means no matching product.
            var motorProductData = MotorQueryHelper.FetchMotorProduct(
                DbAdapterForMotor,
                input.DataId,
                motorVoltageInfo,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                cancelToken);

            // Nothing further can be fetched, so every member, including the nested systemic pair,
            // is null.
            if (motorProductData == null) {
                return (null, null, null, null, null, null, null, (null, null));
            }

            // Thermal parameters are keyed by the product id of the motor's base type.
            var motorThermalParameters = DbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);

            // Combines the motor record with its thermal parameters into one wrapper.
            var motorWithParams = new MotorProductDataWithThermalParameter(motorProductData, motorThermalParameters);

            // The gearbox is looked up by its full order number, constrained by mounting position
            // and lubricant type.
            var gearBoxProductData = DbAdapterForMotor.GetGearBoxByFullOrderNo(
                input.DataId.GearboxFullOrderNo,
                input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);

            // Returning the motor without a gearbox lets HandleNotAvailableProducts pick the
            // data-id-only result.
            if (gearBoxProductData == null) {
                return (motorWithParams, null, null, null, null, null, null, (null, null));
            }

            // The motor and gearbox are returned, but everything that needs operational data stays
            // null.
            if (!motorProductData.IsOperationalDataAvailable) {
                return (motorWithParams, gearBoxProductData, null, null, null, null, null, (null, null));
            }

            // Voltage data is resolved for this motor's converter series and drives the
            // alternative motor, fluctuation, current map and systemic lookups below.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                motorProductData.OperationalData.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // Null unless the motor type carries the additive-manufacturing flag and names what it
            // is optimized for.
            MotorProductDataWithThermalParameter alternativeMotorWithParams = null;

            // HasFlag lets the additive-manufacturing flag match even when other type flags are
            // set as well.
            if (motorProductData.BasicData.Type.HasFlag(Type.AdditiveManufacturingSize)) {
                if (motorProductData.OperationalData.OptimizedFor != null) {
                    // The frequency is cast to int, which truncates: 50.0 becomes 50, and 59.9
                    // would become 59.
                    var alternativeMotorProductData = DbAdapterForMotor.GetAlternativeMotor(
                        motorProductData.DataId.GetBaseTypeOrderNumber(),
                        motorProductData.DataId.GetBaseTypeShortOptions(),
                        (int)motorProductData.OperationalData.Frequency.Value,
                        motorVoltageData.MotorTerminalVoltage,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                        motorProductData.OperationalData.OptimizedFor.Value);

                    // Thermal parameters are read with the same base type product id as the main
                    // motor.
                    var motorThermalAlternativeParameters = DbAdapterForMotor.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);

                    alternativeMotorWithParams =
                        new MotorProductDataWithThermalParameter(alternativeMotorProductData, motorThermalAlternativeParameters);
                }
            }

            // Null unless the supply has fluctuations.
            MotorProductDataWithThermalParameter productDataForMaxSupSysWithThermalParameter = null;

            if (motorVoltageData.HasSupplyFluctuations) {
                MotorProductData productDataForMaxSupSys;

                // When the motor solution identifies by connection, the lookup without a
                // connection argument is used. Otherwise the input's connection and the standard
                // supply system are passed as well.
                if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution.IdentifyByConnection()) {
                    productDataForMaxSupSys = DbAdapterForMotor.GetMotorByConditions(
                        input.DataId.MotorBaseTypeId, 
                        motorVoltageData.VoltageForCurveWithFluctuations,
                        motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                        input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution, 
                        cancelToken);
                } else {
                    productDataForMaxSupSys = DbAdapterForMotor.GetMotorByConditions(
                        input.DataId.MotorBaseTypeId, motorVoltageData.VoltageForCurveWithFluctuations,
                        input.DataId.MotorConnection,
                        motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                        input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                        input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem,
                        cancelToken);
                }

                // The fluctuation-voltage motor reuses the main motor's thermal parameters.
                productDataForMaxSupSysWithThermalParameter =
                    new MotorProductDataWithThermalParameter(productDataForMaxSupSys, motorThermalParameters);
            }

            // A null dictionary is passed when configuration is off.
            var configurationEngineConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(
                configurationResult?.PrimaryConsequenceDictionary);

            // The brake depends on configuration consequences, the configuration flag, whether a
            // brake is required, and the motor order number plus short options; the last argument
            // is passed as null.
            var mechanicalBrake4MotorConfiguration =
                MechanicalBrakesHelper.GetRequiredMechanicalBrake(
                    DbAdapterForMotor,
                    configurationEngineConsequences,
                    input.ConfigurationRelatedData.UseConfiguration,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                    motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                    motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                    null);

            // Stays null unless configuration is on and the consequences name a non-empty brake
            // id.
            MechanicalBrakeProductData mechanicalBrakeRelatedToStandards = null;
            if (input.ConfigurationRelatedData.UseConfiguration && !string.IsNullOrEmpty(configurationEngineConsequences.BrakeId)) {
                mechanicalBrakeRelatedToStandards = MechanicalBrakesHelper.GetMechanicalBrakeStandard(
                    DbAdapterForMotor,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                    motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                    motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions);
            }

            // Stays null unless the motor's current calculation method is the current map.
            List<CurrentPointInCurrentMap> currentMapData = null;
            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod) {
                // The map is keyed by base type order number and short options, connection,
                // integer frequency and converter series id.
                currentMapData = DbAdapterForMotor.GetCurrentMap4Motor(
                    motorProductData.DataId.GetBaseTypeOrderNumber(), 
                    motorProductData.DataId.GetBaseTypeShortOptions(),
                    motorProductData.OperationalData.Connection, (int)motorProductData.OperationalData.Frequency.Value,
                    motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            // Both members stay null unless the portfolio marks a planetary direct gearbox motor
            // with systemic data.
            SystemicDataAtGearboxInput systemicDataAtGearboxInput = null;
            SystemicDataAtGearboxOutput systemicDataAtGearboxOutput = null;
            // Systemic data is read for the motor base type, gearbox id and ratio, converter
            // series, reference voltage and lubricant. A null input makes
            // HandleNotAvailableProducts return the product-only result.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData) {
                (systemicDataAtGearboxInput, systemicDataAtGearboxOutput) =
                    SystemicDataAtGearboxProvider.GetSystemicDataAtGearbox(
                        motorProductData.DataId.GetBaseTypeOrderNumber(), motorProductData.DataId.GetBaseTypeShortOptions(), gearBoxProductData.GeneralData.Id,
                        gearBoxProductData.MechanicalData.Ratio, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                        motorProductData.OperationalData.ReferenceVoltage.Value,
                        input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);
            }

            // The member order must match the tuple type that CalculateGearedMotorDetails
            // declares.
            return (motorWithParams, gearBoxProductData, alternativeMotorWithParams, productDataForMaxSupSysWithThermalParameter, mechanicalBrake4MotorConfiguration, mechanicalBrakeRelatedToStandards, currentMapData, (systemicDataAtGearboxInput, systemicDataAtGearboxOutput));
        }

        /// <summary>
        /// Builds catalog, available and dimensioning values for printing. It returns null when the
        /// motor type equals exactly the additive-manufacturing value; a type that combines that
        /// flag with others is still processed.
        /// </summary>
        private static GearboxDataForPrinting SimoGearDataForPrinting(
            MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearBoxProduct,
            GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData,
            List<CurrentPointInCurrentMap> currentMap
        ) {
            var motorProductData = motorProductDataWithThermalParams.MotorProductData;
            if (motorProductData.BasicData.Type == Type.AdditiveManufacturingSize) {
                return null;
            }

            // A single-segment current calculator is created with both leading arguments at 0.0,
            // over the adjusted data and the optional current map.
            var currentCalculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(
                0.0,
                0.0, motorProductData, gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData,
                currentMap
            );
            var adjusted = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData;
            // The printing calculator gets a function from torque to current at the adjusted rated
            // speed, plus the adjusted continuous curve to read available torques from.
            var simoGearDataCalculatorForPrinting =
                new SimoGearDataCalculatorForPrinting(
                    x => currentCalculator.GetCurrentForSegment(
                        adjusted.RatedSpeedAdjusted, x, false),
                    gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.AdjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor);


            // Catalog values come straight from the motor's operational data. The output torque
            // figures are computed only when the matching motor torque is present, and are null
            // otherwise. The gearbox ratio is supplied as numerator and denominator.
            var catalogData = new GearboxCatalogData {
                StaticTorque = motorProductData.OperationalData.StallTorque,
                StallCurrent = motorProductData.OperationalData.StallCurrent,
                StallOutputTorque = motorProductData.OperationalData.StallTorque is { } stallTorque 
                    ? new SZDouble(simoGearDataCalculatorForPrinting.CalculateStaticOutputTorqueCatalog(
                            gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value, stallTorque.Value,
                            gearBoxProduct.MechanicalData.RatioNumerator.Value,
                            gearBoxProduct.MechanicalData.RatioDenominator.Value)) 
                    : null,
                        
                Power = motorProductData.OperationalData.RatedPower,
                RatedSpeed = motorProductData.OperationalData.RatedSpeed,
                RatedTorque = motorProductData.OperationalData.RatedTorque,
                RatedCurrent = motorProductData.OperationalData.RatedCurrent,
                MaxTorque = motorProductData.OperationalData.MaxTorque,
                MaxSpeed = motorProductData.OperationalData.MaxSpeed,
                MaxAvailableTorque = motorProductData.OperationalData.MaxTorque is { } maxTorque 
                    ? new SZDouble(simoGearDataCalculatorForPrinting.CalculateStaticOutputTorqueCatalog(
                        gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value, maxTorque.Value,
                        gearBoxProduct.MechanicalData.RatioNumerator.Value,
                        gearBoxProduct.MechanicalData.RatioDenominator.Value))
                    : null,
                MaxAvailableSpeed = new SZDouble(simoGearDataCalculatorForPrinting.CalculateMAxAvailableTorque(
                    gearBoxProduct.MechanicalData.InputSpeedMax.Value, motorProductData.OperationalData.MaxSpeed.Value,
                    gearBoxProduct.MechanicalData.RatioNumerator.Value,
                    gearBoxProduct.MechanicalData.RatioDenominator.Value)),
                ReferenceVoltage = motorProductData.OperationalData.ReferenceVoltage
            };


            // Available Data
            var availableStaticTorque =
                simoGearDataCalculatorForPrinting.CalculateAvailableStaticTorque() ?? -1.0;
            // A calculator result of null becomes -1.0, which is stored as is.
            var availableRatedTorque =
                simoGearDataCalculatorForPrinting.CalculateAvailableRatedTorque(adjusted.RatedSpeedAdjusted) ?? -1.0;

            // The stall current is derived from the available static torque, and the rated current
            // from the available rated torque, so a -1.0 torque is passed on to those calculations
            // unchanged.
            var availableData = new GearboxAvailableData {
                StaticTorque = new SZDouble(availableStaticTorque),
                StallCurrent = new SZDouble(simoGearDataCalculatorForPrinting.CalculateStallCurrentAvailable(availableStaticTorque) ?? -1.0),
                Power = new SZDouble(simoGearDataCalculatorForPrinting.CalculatePowerAvailable(adjusted.RatedSpeedAdjusted) ?? -1.0),
                RatedSpeed = new SZDouble(adjusted.RatedSpeedAdjusted),
                RatedTorque = new SZDouble(availableRatedTorque),
                RatedCurrent = new SZDouble(simoGearDataCalculatorForPrinting.CalculateRatedCurrentAvailable(availableRatedTorque) ?? -1.0),
                StaticOutputTorque =
                    new SZDouble(simoGearDataCalculatorForPrinting.CalculateStaticOutputTorque(
                        gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value,
                        gearBoxProduct.MechanicalData.RatioNumerator.Value,
                        gearBoxProduct.MechanicalData.RatioDenominator.Value))
            };

            // Dimentioning Data
            var dimensioningData = SimoGearDimensioningForPrinting(motorProductDataWithThermalParams, gearBoxProduct, gearedMotorOrDriveSystemData);

            // The three sections are returned together; the dimensioning section can be null on
            // its own.
            return new GearboxDataForPrinting {
                CatalogData = catalogData,
                AvailableData = availableData,
                DimensioningData = dimensioningData
            };
        }

        /// <summary>
        /// Returns null if the motor, the gearbox or the dimensioning results are missing.
        /// Otherwise it copies gearbox and motor utilizations into a printing object, and the
        /// max-torque block can be replaced by the electrical braking point.
        /// </summary>
        private static GearboxDimensioning SimoGearDimensioningForPrinting(
            MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearBoxProduct,
            GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData
        ) {
            if (motorProductDataWithThermalParams == null)
                return null;
            if (gearBoxProduct == null)
                return null;
            // The null-conditional chain returns null when any link is missing, so the null result
            // covers a missing data object as well as missing results.
            if (gearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.DimensioningResults == null)
                return null;

            // The thermal model switch for this motor and gearbox pair is recorded in the printing
            // data.
            var thermalModelIsUsed = DomainModel.ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearBoxProduct);

            // Load points store speed as X and torque as Y; gearbox utilizations stay null when
            // the gearbox dimensioning results are missing.
            var dimensioningData = new GearboxDimensioning {
                UseThermalModel = thermalModelIsUsed,
                MechanicalUtilization = gearedMotorOrDriveSystemData.GearBoxDimensioningResults?.MechanicalUtilization,
                MechanicalUtilizationOutputShaft = gearedMotorOrDriveSystemData.GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft,
                OilSumpTemperature = gearedMotorOrDriveSystemData.GearBoxDimensioningResults?.OilSumpTemperature,
                ThermalSpeed = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.X,
                ThermalUtilisation = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.ThermalUtilization,
                ThermalRequiredTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.ThermalLoadPoint?.Y,
                ThermalAvailableTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.AvailableThermalTorque,
                PeakLoadSpeed = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.PeakLoadPoint?.X,
                PeakLoadUtilisation = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.UtilizationAtPeakLoadPoint,
                PeakLoadRequiredTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.PeakLoadPoint?.Y,
                PeakLoadAvailableTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.AvailablePeakLoad,
                MaxTorqueSpeed = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.SpeedAtMaxPossibleTorque,
                MaxTorqueUtilisation = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.UtilizationOfMaxPossibleTorque,
                MaxTorqueRequiredTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.MaxPossibleTorque,
                MaxTorqueAvailableTorque = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningResults.AvailabeMaxPossibleTorque,
            };

            // The max-torque utilization from dimensioning is compared against the electrical
            // braking utilization below.
            var maxTorqueUtilization = dimensioningData.MaxTorqueUtilisation;
            // ElectricalBrakingChecksResult is dereferenced without a null check here, unlike the
            // null-conditional reads below.
            var brakeUtilization =
                gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult.MotorMaxElectricalTorqueUtilization;

            // Without both utilizations no comparison is possible, and the dimensioning figures
            // stay.
            if (!maxTorqueUtilization.HasValue || !brakeUtilization.HasValue)
                return dimensioningData;

            // The significance-aware comparison replaces the values only when braking is strictly
            // greater. For example, braking 0.95 against max torque 0.80 switches the block to the
            // braking point; values equal within significance keep the dimensioning figures.
            if (!Siemens.Sizer.Significance.Compare.Double.IsGreater(brakeUtilization.Value, maxTorqueUtilization.Value))
                return dimensioningData;

            // Speed and required torque come from the braking load point, with X as speed and Y as
            // torque.
            dimensioningData.MaxTorqueSpeed =
                gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
            // The braking utilization replaces the max-torque utilization; the available torque is
            // left unchanged.
            dimensioningData.MaxTorqueUtilisation = brakeUtilization;
            dimensioningData.MaxTorqueRequiredTorque =
                gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y;

            // The same object is returned whether or not the braking values replaced the
            // max-torque block.
            return dimensioningData;
        }

        /// <summary>
        /// Builds a result from product data alone, with no adjusted curves, loads or checks. Both
        /// HandleNotAvailableProducts and a missing main curve use it.
        /// </summary>
        private static GetGearedMotorDetailsResult ReturnWithOperationalDataNotAvailable(GearboxCategory gearboxCategory,
            MotorProductDataId motorProductDataId, MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearBoxProductData,
            MotorVoltageData motorVoltageData, ManufacturerInfo manufacturerInfo, bool hasSuccessorProduct) {
            // The geared motor data is built from the motor and gearbox product data, gearbox
            // category, assumed converter series info and manufacturer info.
            var gearedMotorOrDriveSystemData = GearedMotorQueryHelper.CreateGearedMotorOrDriveSystemDataFromProductData(
                motorProductDataWithThermalParams.MotorProductData, gearBoxProductData, gearboxCategory,
                motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo,
                manufacturerInfo);

            // The catalog data is created with null adjusted data, so only product values are
            // available.
            var motorCatalogData = GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(
                motorProductDataWithThermalParams.MotorProductData, null);

            // The series name comes from the product data wrapped in the freshly built geared
            // motor data.
            string motorSeriesName = gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName;
            var motorOrderNumber = gearedMotorOrDriveSystemData.OrdernumberInclShortOptions;

            // The thermal model switch is still reported so the result shows it even without
            // dimensioning.
            var thermalModelIsUsed = DomainModel.ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearBoxProductData);

            // There are no configuration consequences, changes or printing data. The load
            // distribution comparison is reported as equal, with the default distribution type,
            // empty integrated components and null regenerative powers.
            return new GetGearedMotorDetailsResult(motorOrderNumber, motorSeriesName, motorVoltageData, motorCatalogData, gearedMotorOrDriveSystemData, motorProductDataId, null, false, false, true, hasSuccessorProduct, null, thermalModelIsUsed, null,
                true, default(LoadDistributionType), new IntegratedComponentsData(null, null), null);
        }

        /// <summary>
        /// The printing-side systemic data is derived from the systemic output, the gearbox ratio,
        /// the rated output torque and the adjusted continuous curve. RatedOutputTorque must have a
        /// value.
        /// </summary>
        private GearedMotorOrDriveSystemData ExtendWithMotorGearBoxCombinationData(GearedMotorOrDriveSystemData gearedMotorOrDriveSystemDataWithDetails, SystemicDataAtGearboxInput systemicDataAtGearboxInput, SystemicDataAtGearboxOutput systemicDataAtGearboxOutput) {
            var systemicData = new SystemicData(systemicDataAtGearboxInput, systemicDataAtGearboxOutput, SystemicDataCalculatorForPrinting.CalculateSystemicDataForPrinting(systemicDataAtGearboxOutput, gearedMotorOrDriveSystemDataWithDetails.GearBoxData.Ratio, 
                gearedMotorOrDriveSystemDataWithDetails.GearBoxData.RatedOutputTorque.Value, 
                gearedMotorOrDriveSystemDataWithDetails.MotorCompleteDimensioningData.AdjustedData.MotorCurvesAdjusted.ContinuousCurveAccessor));

            // A new wrapper is returned, combining the detailed data with the systemic data.
            return new GearedMotorOrDriveSystemData(gearedMotorOrDriveSystemDataWithDetails, systemicData);
        }

        /// <summary>
        /// Collects converter constraints and configuration combinations, runs the gearbox check,
        /// and then passes everything to the single directly geared motor calculation.
        /// </summary>
        private GearedMotorOrDriveSystemDataWithLoads 
            CalculateGearedMotorData(GetGearedMotorDetailsInput input, AllLoadsAtStage loadsOnGearboxOutput, (GearBoxProductData gearBoxProductData, MotorProductDataWithThermalParameter motorProductDataWithThermalParameter, MotorRatedPoint ratedPoint, MotorProductData alternativeMotorProductData, MechanicalBrakeProductData mechBrakeProdDataUsedForCalculationWithOptions) 
                    productsTuple, 
                MotorVoltageData motorVoltageData, ConfigurationEngineServiceResult configurationResult, string completeMotorOrderNumber, IMotorResultsCalculator motorResultsCalculator, 
                (IMotorCurveDataContent, IMotorCurveDataContent, IMotorCurveDataContent) curveContentsTuple, CancellationToken cancelToken) {
            // Stays null unless the converter provider names a converter series for combination
            // checks.
            List<MotorFreqConvCombinationData> availableMotorFreqConvCombinationsData = null;
                
            var serverSideConverterSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();

            // Constraints are loaded per motor series and converter series.
            if (serverSideConverterSeriesId.HasValue) {
                availableMotorFreqConvCombinationsData =
                    DbAdapterForSysConstraints.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                        productsTuple.motorProductDataWithThermalParameter.MotorProductData.BasicData.SeriesId,
                        serverSideConverterSeriesId.Value);
            }

            //Converter-check
            List<MotorConverterConfCombination> motorConfigurationConverterCombinations = null;

            // A configured primary order number is split into order number and short options; the
            // third part is discarded.
            if (input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber != null)
            {
                (var motorOrderNumberFromConfiguration, var motorShortOptionsFromConfiguration, var _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(input.ConfigurationRelatedData.MotorConfigurationResultsProvider?.MotorPrimaryOrderNumber);

                //Obtain order numbers of all valid converter combinations for motor-converter configuration validation
                var orderNumbersForOptionCombinationValidation = input.AuxiliaryInterfaces.ConverterDataProvider
                    ?.GetOrderNumbersForOptionCombinationValidation(cancelToken);

                // Stays null when the converter provider is missing or returns no order numbers
                // for validation.
                if (orderNumbersForOptionCombinationValidation != null) {
                    motorConfigurationConverterCombinations =
                        DbAdapterForSysConstraints.GetMotorFreqConvConfigurationCombinations(
                            motorOrderNumberFromConfiguration, motorShortOptionsFromConfiguration,
                            orderNumbersForOptionCombinationValidation.OrderNumbers.ToList());
                }
            }

            // Rated power falls back to 0.0 when no operational data exists. An empty filter
            // applicator and fresh portfolio checks are used, one argument is passed as null, and
            // the thermal model switch is forwarded.
            var gearbox = GearboxChecksFactory
                .GetGearboxCheck(
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                    input.LoadRelatedData.LoadDataProvider)
                .CheckGearbox(
                    productsTuple.gearBoxProductData,
                    loadsOnGearboxOutput,
                    configurationResult?.PrimaryConsequenceDictionary,
                    productsTuple.motorProductDataWithThermalParameter.MotorProductData.BasicData.CoolingMethod,
                    productsTuple.motorProductDataWithThermalParameter.MotorProductData.IsOperationalDataAvailable ? productsTuple.motorProductDataWithThermalParameter.MotorProductData.OperationalData.RatedPower : new SZDouble(0.0),
                    productsTuple.motorProductDataWithThermalParameter.MotorProductData.BasicData.ShaftHeight,
                    new FilterApplicatorEmpty(),
                    new PortfolioSettingsChecks(),
                    GearboxDimSpecChecks,
                    null, ThermalModelSwitch.UseThermalModel(
                        productsTuple.motorProductDataWithThermalParameter, productsTuple.gearBoxProductData));

            // Extracted again from the same dictionary, as in the other methods.
            var motorConfigurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(
                configurationResult?.PrimaryConsequenceDictionary);

            // The AND binds before the OR. The result is true when the brake id is an empty
            // string, or when it is non-empty and a brake product was found; it is false when the
            // consequences or the brake id are null. For example, brake id "X" with no brake
            // product gives false.
            bool checkBrakeConsistency =
                motorConfigurationConsequences?.BrakeId == string.Empty || 
                motorConfigurationConsequences?.BrakeId?.Length > 0 && productsTuple.mechBrakeProdDataUsedForCalculationWithOptions != null;

            // A null brake requirement becomes the enum default, so it counts as requested only if
            // that default equals Yes.
            bool brakeRequested = input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired.GetValueOrDefault() == Motor.DomainModel.Enums.BrakeRequired.Yes;

            // The context, the products and curves, the auxiliary interfaces and the configuration
            // data are bundled into separate objects for the check. The brake flags and the
            // availability of a mechanical system for braking are passed alongside.
            return GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(
                new GearedMotorDimensioningContext(
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                    null, motorVoltageData, loadsOnGearboxOutput, availableMotorFreqConvCombinationsData),
                new GearedMotorChecks.GearedMotorDataAndCurves(
                    gearbox,
                    productsTuple.motorProductDataWithThermalParameter.MotorProductData, productsTuple.ratedPoint.RatedTorque,
                    productsTuple.alternativeMotorProductData, productsTuple.mechBrakeProdDataUsedForCalculationWithOptions,
                    curveContentsTuple), 
                new Shared.Motor.DomainServices.GearBoxCalculations.GearedMotorChecks.AuxiliaryInterfaces(
                    new PortfolioSettingsChecks(),
                    MotorDimSpecChecks,
                    input.AuxiliaryInterfaces.CheckMotorConverterCombination,
                    new FilterApplicatorEmpty(),
                    motorResultsCalculator,
                    input.AuxiliaryInterfaces.ConverterDataProvider, input.AuxiliaryInterfaces.AxisData),
                new GearedMotorChecks.ConfigurationData
                (
                    input.ConfigurationRelatedData.UseConfiguration,
                    motorConfigurationConsequences,
                    motorConfigurationConverterCombinations, 
                    completeMotorOrderNumber
                ), 
                checkBrakeConsistency,
                input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
                brakeRequested 
                );
        }

        /// <summary>
        /// Returns false for missing identifiers so Execute can give an empty result, but throws
        /// when settings objects are missing.
        /// </summary>
        private static bool CheckInputParameters(GetGearedMotorDetailsInput input) {
            //if no valid motor id and gearbox order no are available, the service shall return null immediately
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() != false ||
                string.IsNullOrEmpty(input.DataId?.GearboxFullOrderNo)) {
                // No exception is raised here; the caller returns its placeholder result.
                return false;
            }

            //Check for mandatory 
            if (input.PortfolioAndDimSpecSettings == null) {
                // Each missing settings object throws with the parameter name as the message; the
                // checks run top down, so the first missing one is reported.
                throw new System.ArgumentException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings == null) {
                throw new System.ArgumentException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null) {
                throw new System.ArgumentException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications == null) {
                throw new System.ArgumentException(nameof(input));
            }

            if (input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs == null) {
                throw new System.ArgumentException(nameof(input));
            }

            // Configuration use requires a results provider, because Execute reads the
            // configuration result and order number from it.
            if (input.ConfigurationRelatedData.UseConfiguration && input.ConfigurationRelatedData.MotorConfigurationResultsProvider == null) {
                throw new System.NullReferenceException(nameof(input));
            }

            // After this point every settings object dereferenced without a null check by the
            // later steps is known to exist.
            return true;
        }
    }
}
