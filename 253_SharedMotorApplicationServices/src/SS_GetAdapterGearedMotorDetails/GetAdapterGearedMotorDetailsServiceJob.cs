/*
 * Computes the detail result for one motor, adapter and gearbox combination named by input.DataId.
 * Execute validates the input, sets a successor flag, gets the motor voltage information and reads
 * the configuration results with their consequences. It then loads the motor, its variants, the
 * gearbox, the adapter, thermal parameters and brakes, and exits early with a reduced result when
 * a product, or its operational or thermal data, is missing. Otherwise
 * CalculateAdapterGearedMotorDetails runs the gearbox check, the adapter calculation and the
 * geared motor dimensioning, then adds field weakening, catalog and printing data. Injected
 * adapters and checks are shared by these steps, and the cancellation token is checked between
 * stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails
{
    /// <summary>
    /// Service job typed by its input and result; Execute is the entry point and every other member
    /// is a private or static helper it calls directly or indirectly.
    /// </summary>
    public class GetAdapterGearedMotorDetailsServiceJob : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<GetAdapterGearedMotorDetailsInput,
        GetAdapterGearedMotorDetailsResult>
    {
        /// <summary>
        /// The database adapters, checks and providers below are set once in the constructor and
        /// only read afterwards, so one job instance uses the same dependencies for every step of a
        /// run.
        /// </summary>
        private IDBAdapterForMotors DbAdapterForMotor { get; }
        private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
        private IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
        private IConfigurator Configurator { get; }
        private IGearboxChecksFactory GearboxChecksFactory { get; }
        private IMotorCurveDataProvider MotorCurveDataProvider { get;}
        private IDeraterFactoryProvider DeraterFactoryProvider { get; }
        /// <summary>
        /// Passed on to the geared motor dimensioning in CalculateGearedMotorData as the motor
        /// dimensioning-specification check.
        /// </summary>
        public IMotorDimSpecChecks MotorDimSpecChecks { get; }
        /// <summary>
        /// Passed to CheckGearbox as the gearbox dimensioning-specification check.
        /// </summary>
        public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }
        /// <summary>
        /// Turns the motor base type and converter data into voltage information; Execute stops
        /// early when it returns null.
        /// </summary>
        private Motor.DomainServices.MotorVoltage.IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        /// <summary>
        /// Only stores the dependencies; no lookups or calculations happen until Execute is called.
        /// </summary>
        public GetAdapterGearedMotorDetailsServiceJob(IServiceInfrastructure serviceInfrastructure, 
                                               IDBAdapterForMotors dbAdapterForMotor, 
                                               IDBAdapterForMotorSeries dbAdapterForMotorSeries,
                                               IDBAdapterForSysConstr dbAdapterForSysConstr,
                                               IConfigurator configurator, 
                                               IGearboxChecksFactory gearboxChecksFactory, 
                                               Motor.DomainModel.Curves.IMotorCurveDataProvider motorCurveDataProvider, 
                                               Motor.DomainServices.EnvironmentalAdjustments.IDeraterFactoryProvider deraterFactoryProvider, 
                                               IMotorDimSpecChecks motorDimSpecChecks, 
                                               IGearboxDimSpecChecks gearboxDimSpecChecks,
                                               Motor.DomainServices.MotorVoltage.IMotorVoltageDeterminator motorVoltageDeterminator) : base(serviceInfrastructure)
        {
            DbAdapterForMotor = dbAdapterForMotor;
            DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            Configurator = configurator;
            GearboxChecksFactory = gearboxChecksFactory;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorDimSpecChecks = motorDimSpecChecks;
            GearboxDimSpecChecks = gearboxDimSpecChecks;
            MotorVoltageDeterminator = motorVoltageDeterminator;
        }

        /// <summary>
        /// Runs the whole pipeline: input check, successor flag, voltage info, configuration
        /// consequences, product gathering, availability handling, then the full calculation. Each
        /// early return yields a result without dimensioning data instead of throwing, except where
        /// CheckInputParameters throws for missing settings.
        /// </summary>
        public override GetAdapterGearedMotorDetailsResult Execute(GetAdapterGearedMotorDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // progressValue is never changed, so both progress reports in this method send 1.
            int progressValue = 1;
            progress?.Report(progressValue, cancelToken);

            // check input parameters
            GetAdapterGearedMotorDetailsResult serviceResult = new GetAdapterGearedMotorDetailsResult(null, null, false);
            // A false return means a missing data id, gearbox order number or adapter order
            // number; the result created just above, with null arguments and a false flag, is
            // returned unchanged in that case.
            if (!CheckInputParameters(input))
                return serviceResult;

            // Get the configuration consequences for the geared motor qos.

            bool hasSuccessorSys3MotorPrimary = SuccessorProductHelper.HasSuccessorProduct(DbAdapterForSysConstr, input.ConfigurationResultsProvider?.MotorPrimaryOrderNumber);
            // Either a motor or a gearbox primary order number with a successor is enough to mark
            // the whole result; a null ConfigurationResultsProvider passes null order numbers to
            // the helper.
            bool hasSuccessorSys3GearboxPrimary = SuccessorProductHelper.HasSuccessorProduct(DbAdapterForSysConstr, input.ConfigurationResultsProvider?.GearboxPrimaryOrderNumber);
            bool hasSuccessorProduct = hasSuccessorSys3MotorPrimary || hasSuccessorSys3GearboxPrimary;
            var motorVoltageInfo = MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(input.DataId.MotorBaseTypeId,
                input.AuxiliaryInterfaces.ConverterDataProvider, cancelToken);

            // Without voltage information no motor can be looked up by conditions, so the job
            // returns a short result that only carries the data id, false and the successor flag.
            if (motorVoltageInfo == null)
            {
                return new GetAdapterGearedMotorDetailsResult(
                    input.DataId, false, hasSuccessorProduct);
            }

            (ConfigurationEngineServiceResult configurationResult4Motor,
                Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4Motor,
                ConfigurationEngineServiceResult configurationResult4GearBox,
                Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4GearBox,
                string completeMotorOrderNumber) = GetConfigurationResultAndConsequences(input.ConfigurationResultsProvider, cancelToken);

            // Checked after the configuration engine call, which can be long, and before the
            // database lookups in GatherRequiredProducts.
            cancelToken.ThrowIfCancellationRequested();

            // The returned tuple may be partly null: all null when the motor is not found, and
            // only the motor set when the gearbox is not found.
            var requiredProductsTuple = GatherRequiredProducts(input, motorVoltageInfo, consequences4GearBox, consequences4Motor, cancelToken);

            // Computes the voltage data again from the gathered motor; when the motor is null the
            // null-conditional chain passes a null converter series id, which is why this can run
            // before the null checks.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                requiredProductsTuple.Motor?.OperationalData?.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // A true return means the out result is final: a product is missing, or operational or
            // thermal data is missing. Only a false return lets the calculation below run, so it
            // may rely on the motor having operational data.
            if (HandleNotAvailableProducts(input, requiredProductsTuple.Motor, requiredProductsTuple.GearBox, requiredProductsTuple.Adapter, requiredProductsTuple.ThermalParameter,
                    motorVoltageData, (consequences4GearBox, consequences4Motor), hasSuccessorProduct, out GetAdapterGearedMotorDetailsResult serviceResult2))
            {
                return serviceResult2;
            }

            // Decided from the motor, its thermal parameters and the gearbox; the flag is passed
            // into the result, and the same switch is evaluated again inside the calculation
            // helpers.
            bool useThermalModel = ThermalModelSwitch.UseThermalModel(new MotorProductDataWithThermalParameter(requiredProductsTuple.Motor, requiredProductsTuple.ThermalParameter), requiredProductsTuple.GearBox);

            cancelToken.ThrowIfCancellationRequested();
            // The configuration values are regrouped into one tuple in the order motor result,
            // motor consequences, gearbox result, gearbox consequences, order number, which is the
            // order the helper's named tuple expects.
            serviceResult = CalculateAdapterGearedMotorDetails(input, motorVoltageData, requiredProductsTuple,
                (configurationResult4Motor, consequences4Motor, configurationResult4GearBox, consequences4GearBox, completeMotorOrderNumber),
                useThermalModel, hasSuccessorProduct, cancelToken);

            cancelToken.ThrowIfCancellationRequested();
            // The second report also sends 1, because progressValue keeps its start value.
            progress?.Report(progressValue, cancelToken);
            return serviceResult;
        }

        /// <summary>
        /// Builds the complete result from already available products: derives the loads, runs the
        /// geared motor dimensioning, adds the field weakening factor, and collects catalog,
        /// printing and configuration change data. Requires the motor to have operational data and
        /// the gearbox and adapter to be non-null, as ensured by HandleNotAvailableProducts.
        /// </summary>
        private GetAdapterGearedMotorDetailsResult CalculateAdapterGearedMotorDetails(
            GetAdapterGearedMotorDetailsInput input,
            MotorVoltageData motorVoltageData,
            (MotorProductData Motor, MotorProductData MotorAlternative, MotorProductData MotorBrake, List<CurrentPointInCurrentMap> CurrentMap,
                GearBoxProductData GearBox, GearBoxAdapterProductData Adapter, MotorThermalParameterData ThermalParameter, (MechanicalBrakeProductData Primary, MechanicalBrakeProductData Standard) MechanicalBrakes) requiredProductsTuple,
            (ConfigurationEngineServiceResult ConfigurationResult4Motor, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences Consequences4Motor, ConfigurationEngineServiceResult ConfigurationResult4GearBox, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences Consequences4GearBox, string CompleteMotorOrderNumber) configConsequencesTuple,
            bool useThermalModel, bool hasSuccessorProduct, CancellationToken cancelToken)
        {
            var loadDataProvider = input.LoadRelatedData.LoadDataProvider;
            var motorProductDataWithThermal = new MotorProductDataWithThermalParameter(requiredProductsTuple.Motor, requiredProductsTuple.ThermalParameter);
            // Rated torque and rated speed are read with .Value because operational data is
            // guaranteed at this point; the gearbox, the adapter and the thermal model switch let
            // the provider return the most asymmetric load case for this drive train.
            var loadsOnMotorOutput = loadDataProvider.GetMostAsymmetricLoadData(requiredProductsTuple.Motor.OperationalData.RatedTorque.Value, requiredProductsTuple.Motor.OperationalData.RatedSpeed.Value, requiredProductsTuple.GearBox, requiredProductsTuple.Adapter, ThermalModelSwitch.UseThermalModel(motorProductDataWithThermal, requiredProductsTuple.GearBox));
            // The check object is chosen from the geared dimensioning specs, the portfolio
            // settings and the load data provider, and is then used for the single gearbox in
            // CalculateGearedMotorData.
            var gearboxChecks = GearboxChecksFactory.GetGearboxCheck(input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings, input.LoadRelatedData.LoadDataProvider);

            // The loads from GetMostAsymmetricLoadData are passed in as the loads on the gearbox
            // output; the returned object holds both the geared motor data and the loads on the
            // motor that were derived from them.
            var gearedData = CalculateGearedMotorData(input, loadsOnMotorOutput,
                requiredProductsTuple, motorVoltageData, configConsequencesTuple.ConfigurationResult4GearBox,
                configConsequencesTuple.Consequences4GearBox, configConsequencesTuple.Consequences4Motor, configConsequencesTuple.CompleteMotorOrderNumber, gearboxChecks, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            AdapterGearedMotorData gearedMotorData = gearedData.GearedMotorData;
            var loads = gearedData.LoadsOnMotor;

            // calculate field weakening factor in case it is necessary
            var fieldWeakeningFactor = MotorFieldWeakeningFactorCalculator.CalculateFieldWeakeningFactor(requiredProductsTuple.Motor, gearedMotorData.MotorCompleteDimensioningData.AdjustedData, loads, motorVoltageData.DcLinkVoltage);

            // Creates a new AdapterGearedMotorData from the calculated one plus the factor; this
            // extended object is the one passed to the printing data and to the result.
            var gearedMotorDataWithFieldWeakening = new AdapterGearedMotorData(gearedMotorData, fieldWeakeningFactor);
            // Catalog data here is built from the product data plus the adjusted data; the
            // no-operational path passes null adjusted data instead.
            var gearedMotorCatalogData = GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(requiredProductsTuple.Motor, gearedMotorData.MotorCompleteDimensioningData.AdjustedData);
            string seriesName = gearedMotorData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName;
            string motorOrderNumbersIncl = gearedMotorData.MotorOrdernumberInclShortOptions;
            string gearboxOrderNumbersIncl = gearedMotorData.GearboxOrderNumberInclShortOptions;
            // Depends only on the axis data and the selected control mode, not on the gathered
            // products.
            bool isSpeedLimitedDueToVectorControl = SimpleChecks.IsSpeedLimitedDueToVectorControl(input.AuxiliaryInterfaces.AxisData, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.SelectedControlMode);
            // Returns null for a motor whose type equals MPowerline, so the result can carry no
            // printing data.
            GearboxDataForPrinting simoGearData = SimoGearDataForPrinting(new MotorProductDataWithThermalParameter(requiredProductsTuple.Motor, requiredProductsTuple.ThermalParameter), gearedMotorDataWithFieldWeakening, requiredProductsTuple.GearBox, requiredProductsTuple.CurrentMap);

            MotorConfigChanges motorConfigChanges = null;
            // Configuration changes are only computed when configuration is used; otherwise the
            // result gets null. The radial force comes straight from the load data provider.
            if (input.UseConfiguration)
                motorConfigChanges = MotorConfigChangesDeterminator.DetermineConfigChanges(requiredProductsTuple.Motor, requiredProductsTuple.GearBox, requiredProductsTuple.MechanicalBrakes.Primary, requiredProductsTuple.MechanicalBrakes.Standard, input.LoadRelatedData.LoadDataProvider.GetRadialForce(), configConsequencesTuple.Consequences4GearBox, configConsequencesTuple.Consequences4Motor);

            // Compares the two load distribution order number collections ignoring element order,
            // so the same numbers in another order still count as equal.
            bool loadDistributionMotorOrderNumbersAreEqual = input.LoadDistributionMotorOrderNumbers.Item1.EqualsIgnoreOrder(input.LoadDistributionMotorOrderNumbers.Item2);

            var loadDistributionType = input.LoadDistributionType;

            // The two true arguments mark the full calculation path; CreateResultForNoOperational
            // passes false and false at the same positions.
            var result = new GetAdapterGearedMotorDetailsResult(motorOrderNumbersIncl, gearboxOrderNumbersIncl, seriesName,
                motorVoltageData, gearedMotorCatalogData, gearedMotorDataWithFieldWeakening, input.DataId, configConsequencesTuple.Consequences4GearBox, configConsequencesTuple.Consequences4Motor, isSpeedLimitedDueToVectorControl,
                true, true, hasSuccessorProduct, simoGearData, useThermalModel, motorConfigChanges,
                loadDistributionMotorOrderNumbersAreEqual, loadDistributionType);
            return result;
        }

        /// <summary>
        /// Decides whether the calculation must be skipped and supplies the result to return in
        /// that case. Checks run in order: motor, gearbox, adapter (each null gives a short
        /// result); then missing operational data, or a required thermal model without thermal
        /// parameters, give a result built from catalog data only.
        /// </summary>
        private static bool HandleNotAvailableProducts(GetAdapterGearedMotorDetailsInput input, MotorProductData motorProductData,
            GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData, MotorThermalParameterData thermalParameter, MotorVoltageData motorVoltageData,
            (Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences ConfigurationResult4GearBox, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences Consequences4Motor) consequencesTuple,
            bool hasSuccessorProduct, out GetAdapterGearedMotorDetailsResult serviceResult)
        {
            if (motorProductData == null)
            {
                serviceResult = new GetAdapterGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
                return true;
            }

            if (gearBoxProductData == null)
            {
                serviceResult = new GetAdapterGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
                return true;
            }

            if (adapterProductData == null)
            {
                serviceResult = new GetAdapterGearedMotorDetailsResult(input.DataId, false, hasSuccessorProduct);
                return true;
            }

            // check thermal model
            bool useThermalModel = ThermalModelSwitch.UseThermalModel(new MotorProductDataWithThermalParameter(motorProductData, thermalParameter), gearBoxProductData);

            // Manufacturer information is looked up only after the three null checks, because it
            // dereferences the motor and gearbox series ids.
            ManufacturerInfo motorManufacturerInfo = input.AuxiliaryInterfaces.AxisData.GetMotorSeriesManufacturerInfo(motorProductData.BasicData.SeriesId);
            // The gearbox series id is cast to int for this lookup.
            ManufacturerInfo gearboxManufacturerInfo = input.AuxiliaryInterfaces.AxisData.GetGearboxSeriesManufacturerInfo((int)gearBoxProductData.GeneralData.SeriesId);

            if (!motorProductData.IsOperationalDataAvailable)
            {
                serviceResult = CreateResultForNoOperational(input, motorProductData, gearBoxProductData,
                    adapterProductData, motorVoltageData, consequencesTuple, useThermalModel, hasSuccessorProduct,
                    motorManufacturerInfo, gearboxManufacturerInfo);
                return true;
            }

            // When the thermal model is switched on, a null thermal parameter cannot be used for
            // dimensioning, so this case is handled like missing operational data.
            if (useThermalModel && thermalParameter == null)
            {
                serviceResult = CreateResultForNoOperational(input, motorProductData, gearBoxProductData,
                    adapterProductData, motorVoltageData, consequencesTuple, useThermalModel, hasSuccessorProduct,
                    motorManufacturerInfo, gearboxManufacturerInfo);
                return true;
            }
            
            // On the false path the out value is a placeholder with null arguments; Execute
            // ignores it and continues with the calculation.
            serviceResult = new GetAdapterGearedMotorDetailsResult(null, null, hasSuccessorProduct);
            return false;
        }

        /// <summary>
        /// Builds a result without dimensioning: catalog data without adjusted data, placeholder
        /// geared motor data, the motor order number built from the base type order number and
        /// short options, and an empty gearbox order number string.
        /// </summary>
        private static GetAdapterGearedMotorDetailsResult CreateResultForNoOperational(
            GetAdapterGearedMotorDetailsInput input, MotorProductData motorProductData,
            GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData, MotorVoltageData motorVoltageData,
            (Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences ConfigurationResult4GearBox, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences Consequences4Motor) consequencesTuple,
            bool useThermalModel, bool hasSuccessorProduct, ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo)
        {
            // Passing null as adjusted data gives catalog values taken from the product data
            // alone.
            var gearedMotorCatalogData = GearedMotorQueryHelper.CreateGearedMotorCatalogDataFromProductAndAdjustedData(motorProductData, null);
            var adapterGearedMotorData = CreateAdapterGearedMotorDataNoOperational(motorProductData,
                gearBoxProductData, adapterProductData, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo, motorManufacturerInfo, gearboxManufacturerInfo);
            // The short options are split from the base type short options string so that
            // OrderNumberOperations can put them back together with the order number.
            var motorOrderNoNoOp = new OrderNumberOperations(motorProductData.DataId.GetBaseTypeOrderNumber(),
                OrderNumberOperations.SplitShortOptions(motorProductData.DataId.GetBaseTypeShortOptions()));

            // Compared with the full path, the speed limitation flag and the next flag are false,
            // printing data and configuration changes are null, the load distribution order
            // numbers count as equal, and the load distribution type is its default value.
            var result = new GetAdapterGearedMotorDetailsResult(
                motorOrderNoNoOp.GetOrderNumberWithShortOptionsAsString(),
                "", motorProductData.BasicData.SeriesName, motorVoltageData, gearedMotorCatalogData, adapterGearedMotorData,
                input.DataId, consequencesTuple.ConfigurationResult4GearBox, consequencesTuple.Consequences4Motor,
                false, false, true, hasSuccessorProduct, null, useThermalModel,
                null, true, default(LoadDistributionType));
            return result;
        }

        /// <summary>
        /// Returns the configuration engine results and their extracted consequences for motor and
        /// gearbox, plus the motor primary order number. With no provider, all five values are null
        /// and later steps run as if nothing was configured.
        /// </summary>
        private (ConfigurationEngineServiceResult ConfigurationResult4Motor, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences Consequences4Motor, ConfigurationEngineServiceResult ConfigurationResult4GearBox,
            Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4GearBox, string motorOrderNumber) GetConfigurationResultAndConsequences(IAdapterGearedMotorConfigurationResultsProvider configurationResultsProvider, CancellationToken cancelToken)
        {
            ConfigurationEngineServiceResult configurationResult4Motor = null;
            ConfigurationEngineServiceResult configurationResult4GearBox = null;
            Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4Motor = null;
            Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4GearBox = null;
            string motorOrderNumber = null;
            if (configurationResultsProvider != null)
            {
                (configurationResult4GearBox, configurationResult4Motor) = configurationResultsProvider.GetConfigurationResults(cancelToken);
                motorOrderNumber = configurationResultsProvider.MotorPrimaryOrderNumber;
                // The null-conditional passes a null dictionary to the extractor when the engine
                // returned no motor result.
                consequences4Motor = ExtractMotorConfigurationConsequences.ExtractConsequences(configurationResult4Motor?.PrimaryConsequenceDictionary);

                consequences4GearBox =
                    ExtractMotorConfigurationConsequences.ExtractConsequences(configurationResult4GearBox
                        ?.PrimaryConsequenceDictionary);
            }

            return (configurationResult4Motor, consequences4Motor, configurationResult4GearBox, consequences4GearBox, motorOrderNumber);
        }

        /// <summary>
        /// Loads every product needed for the calculation and returns them as one tuple. It stops
        /// early when the motor or the gearbox cannot be found; optional parts (alternative motor,
        /// brake-mode motor, current map, adapter, brakes) stay null when their condition does not
        /// hold or nothing matches.
        /// </summary>
        private (
            MotorProductData Motor, 
            MotorProductData MotorAlternative,
            MotorProductData MotorBrake,
            List<CurrentPointInCurrentMap> CurrentMap,
            GearBoxProductData GearBox,
            GearBoxAdapterProductData Adapter,
            MotorThermalParameterData ThermalParameter,
            (MechanicalBrakeProductData Primary, MechanicalBrakeProductData Standard) MechanicalBrakes
            ) GatherRequiredProducts
            (GetAdapterGearedMotorDetailsInput input, IMotorOrDriveSystemVoltageInformation motorVoltageInfo, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4GearBox, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4Motor,
                CancellationToken cancelToken)
        {
            // The motor is selected by base type id, voltage information, dimensioning specs and
            // motor solution; null here ends the gathering with an all-null tuple.
            var motor = DbAdapterForMotor.GetMotorByConditions(input.DataId.MotorBaseTypeId, motorVoltageInfo, 
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution, cancelToken);

            if (motor == null)
                return (null, null, null, null, null, null, null, (null, null));

            // The same voltage data computation as in Execute, needed here for the terminal
            // voltage, the fluctuation voltage and the converter series.
            var motorVoltageData = motorVoltageInfo.GetVoltageDataForDimensioning(
                motor.OperationalData?.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            //Load alternative Motor for selecting the additionally required mechanical brake
            MotorProductData motorAlternative = null;
            // Only motors whose type has the MPowerline flag and that have operational data can
            // get an alternative motor; the inner test also requires an OptimizedFor value.
            if (motor.BasicData.Type.HasFlag(Motor.DomainModel.Enums.Type.MPowerline) && motor.IsOperationalDataAvailable)
            {
                if (motor.OperationalData.OptimizedFor.HasValue)
                {
                    // The frequency is cast to int, so a fractional frequency is truncated; the
                    // same happens for the current map lookup.
                    motorAlternative = DbAdapterForMotor.GetAlternativeMotor(
                        motor.DataId.GetBaseTypeOrderNumber(), motor.DataId.GetBaseTypeShortOptions(), (int)motor.OperationalData.Frequency.Value, motorVoltageData.MotorTerminalVoltage,
                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                        motor.OperationalData.OptimizedFor.Value);
                }
            }

            MotorProductData motorBrake = null;
            // With supply fluctuations, a second motor record is loaded at the fluctuation
            // voltage; CalculateGearedMotorData builds the brake-mode curves from it, or from the
            // main motor when its curves are null.
            if (motorVoltageData.HasSupplyFluctuations)
            {
                motorBrake = DbAdapterForMotor.GetMotorByConditions(input.DataId.MotorBaseTypeId, 
                    motorVoltageData.VoltageForCurveWithFluctuations,
                    motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                    cancelToken);
            }

            List<CurrentPointInCurrentMap> motorCurrentMap = null;
            // A current map is loaded only for motors that calculate current from a map; for other
            // methods the list stays null and the current calculator gets null.
            if (CurrentCalculationMethod.CurrentMap == motor.BasicData.CurrentCalculationMethod)
            {
                motorCurrentMap = DbAdapterForMotor.GetCurrentMap4Motor(motor.DataId.GetBaseTypeOrderNumber(), motor.DataId.GetBaseTypeShortOptions(),
                    motor.OperationalData.Connection, (int)motor.OperationalData.Frequency.Value, motorVoltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
            }

            var gearBox = DbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId.GearboxFullOrderNo, input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);

            // A missing gearbox returns the motor alone, which HandleNotAvailableProducts turns
            // into a short result.
            if (gearBox == null)
                return (motor, null, null, null, null, null, null, (null, null));
            
            GearBoxAdapterProductData adapter = null;
            var gearBoxId = gearBox.GeneralData.Id;

            // Adapters are queried for a one-element id list, so the returned dictionary can only
            // be keyed by this gearbox id.
            var adapterForGearBoxResult = DbAdapterForMotor.GetGearboxAdaptersMatchingToGearboxIDs(new List<string> { gearBoxId }, cancelToken);
            // First choice: the adapter id selected by the gearbox configuration consequences,
            // matched by exact string comparison of the adapter id.
            if (consequences4GearBox != null && adapterForGearBoxResult.ContainsKey(gearBoxId) && !string.IsNullOrEmpty(consequences4GearBox.SelectedGearboxAdapterID))
            {
                adapter = adapterForGearBoxResult[gearBoxId].FirstOrDefault(gba => string.Equals(gba.GeneralData.Id, consequences4GearBox.SelectedGearboxAdapterID));
            }

            // Fallback when no configured adapter matched: the adapter whose order number and
            // short options equal those parsed from input.DataId.AdapterFullOrderNo. If neither
            // matches, the adapter stays null.
            if ((adapter == null) && adapterForGearBoxResult.Any())
            {
                var adapterOrderNoOp = new OrderNumberOperations(input.DataId.AdapterFullOrderNo);
                adapter = adapterForGearBoxResult[gearBoxId].FirstOrDefault(gba =>
                    gba.GeneralData.OrderNumber == adapterOrderNoOp.GetOrderNumber() &&
                    gba.GeneralData.ShortOptions == adapterOrderNoOp.GetShortOptionsAsString());
            }

            // The primary brake is chosen from the motor consequences, the configuration flag, the
            // brake requirement and the merged motor order number and short options.
            MechanicalBrakeProductData mechanicalBrakePrimary = MechanicalBrakesHelper.GetRequiredMechanicalBrake(
                DbAdapterForMotor, consequences4Motor, input.UseConfiguration,
                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                motor.OrderNumberAndShortOptionsMerged.OrderNumber,
                motor.OrderNumberAndShortOptionsMerged.ShortOptions);

            MechanicalBrakeProductData mechanicalBrakeStandard = null;
            // A standard brake is looked up only when configuration is used and the motor
            // consequences name a brake id; otherwise it stays null.
            if (input.UseConfiguration && !String.IsNullOrEmpty(consequences4Motor.BrakeId))
            {
                mechanicalBrakeStandard = MechanicalBrakesHelper.GetMechanicalBrakeStandard(
                    DbAdapterForMotor,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired,
                    motor.OrderNumberAndShortOptionsMerged.OrderNumber,
                    motor.OrderNumberAndShortOptionsMerged.ShortOptions);
            }

            // Thermal parameters are keyed by the motor product id; a null result matters only
            // when the thermal model is used.
            var thermalParameter = DbAdapterForMotor.GetThermalParameter4Motor(motor.DataId.MotorBaseTypeId.ProductId);

            return (motor, motorAlternative, motorBrake, motorCurrentMap, gearBox, adapter, thermalParameter, (mechanicalBrakePrimary, mechanicalBrakeStandard));
        }

        /// <summary>
        /// Builds gearbox printing data in three parts: catalog values from the motor operational
        /// data, values available after the gearbox, and the dimensioning summary. Returns null for
        /// a motor whose type equals MPowerline exactly; this is an equality test, unlike the
        /// HasFlag test used when gathering products.
        /// </summary>
        private static GearboxDataForPrinting SimoGearDataForPrinting(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            AdapterGearedMotorData adapterGearedMotorData,
            GearBoxProductData gearBoxProduct,
            List<CurrentPointInCurrentMap> currentMap)
        {
            if (motorProductDataWithThermalParams.MotorProductData.BasicData.Type == Motor.DomainModel.Enums.Type.MPowerline)
                return null;

            // A one-segment current calculator built with zero arguments, the motor, the adjusted
            // data and the current map; the lambda below asks it for the current at the adjusted
            // rated speed for a given torque.
            var currentCalculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(0d, 0,
                    motorProductDataWithThermalParams.MotorProductData, adapterGearedMotorData.MotorCompleteDimensioningData.AdjustedData, currentMap);

            var adjusted = adapterGearedMotorData.MotorCompleteDimensioningData.AdjustedData;

            // The calculator gets a torque to current function and the continuous curve of the
            // adjusted motor curves; every value that is available below is computed through it.
            var simogearData = new SimoGearDataCalculatorForPrinting(x => currentCalculator.GetCurrentForSegment(adjusted.RatedSpeedAdjusted, x, false),
                adjusted.MotorCurvesAdjusted.ContinuousCurveAccessor);

            // Catalog values are copied from the motor operational data; only the output torque
            // values and the maximum available speed are computed using the gearbox limits and the
            // ratio numerator and denominator.
            var gearboxCatalogData = new GearboxCatalogData
            {
                StaticTorque = motorProductDataWithThermalParams.MotorProductData.OperationalData.StallTorque,
                StallCurrent = motorProductDataWithThermalParams.MotorProductData.OperationalData.StallCurrent,
                Power = motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedPower,
                RatedSpeed = motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedSpeed,
                RatedTorque = motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedTorque,
                RatedCurrent = motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedCurrent,
                MaxTorque = motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxTorque,
                MaxSpeed = motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxSpeed,
                ReferenceVoltage = motorProductDataWithThermalParams.MotorProductData.OperationalData.ReferenceVoltage,
                StallOutputTorque = (motorProductDataWithThermalParams.MotorProductData.OperationalData.StallTorque == null)
                ? (SZDouble?)null
                : new SZDouble(simogearData.CalculateStaticOutputTorqueCatalog(gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.StallTorque.Value.Value,
                    gearBoxProduct.MechanicalData.RatioNumerator.Value, gearBoxProduct.MechanicalData.RatioDenominator.Value)),
                MaxAvailableTorque = (motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxTorque == null)
                ? (SZDouble?)null
                : new SZDouble(simogearData.CalculateStaticOutputTorqueCatalog(gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxTorque.Value.Value,
                    gearBoxProduct.MechanicalData.RatioNumerator.Value, gearBoxProduct.MechanicalData.RatioDenominator.Value)),
                MaxAvailableSpeed= new SZDouble( simogearData.CalculateMAxAvailableTorque(gearBoxProduct.MechanicalData.InputSpeedMax.Value,
                    motorProductDataWithThermalParams.MotorProductData.OperationalData.MaxSpeed.Value,
                    gearBoxProduct.MechanicalData.RatioNumerator.Value, gearBoxProduct.MechanicalData.RatioDenominator.Value))
            };

            // Compute possibly available values
            var availableStaticTorque = simogearData.CalculateAvailableStaticTorque().GetValueOrDefault(-1);
            // A missing available value becomes -1. The stall current and rated current below are
            // computed from these values, so a -1 torque is passed on as input to those
            // calculations.
            var availableRatedTorque = simogearData.CalculateAvailableRatedTorque(adjusted.RatedSpeedAdjusted).GetValueOrDefault(-1);

            var gearboxAvailableData = new GearboxAvailableData
            {
                StaticTorque = new SZDouble(availableStaticTorque),
                StallCurrent = new SZDouble(simogearData.CalculateStallCurrentAvailable(availableStaticTorque).GetValueOrDefault(-1)),
                Power = new SZDouble(simogearData.CalculatePowerAvailable(adjusted.RatedSpeedAdjusted).GetValueOrDefault(-1)),
                RatedSpeed = new SZDouble(adjusted.RatedSpeedAdjusted),
                RatedTorque = new SZDouble(availableRatedTorque),
                RatedCurrent = new SZDouble(simogearData.CalculateRatedCurrentAvailable(availableRatedTorque).GetValueOrDefault(-1)),
                StaticOutputTorque = new
                    SZDouble(simogearData.CalculateStaticOutputTorque(gearBoxProduct.MechanicalData.OutputTorqueContinuous.Value,
                    gearBoxProduct.MechanicalData.RatioNumerator.Value, gearBoxProduct.MechanicalData.RatioDenominator.Value))
            };

            // The dimensioning part can be null, as its helper returns null when any required
            // input is null.
            var gearboxDimensioning = SimoGearDimensioningForPrinting(motorProductDataWithThermalParams,
                gearBoxProduct, adapterGearedMotorData);

            return new GearboxDataForPrinting
            {
                CatalogData = gearboxCatalogData,
                AvailableData = gearboxAvailableData,
                DimensioningData = gearboxDimensioning
            };
        }

        /// <summary>
        /// Collects gearbox utilization, oil sump temperature and motor thermal, peak load and
        /// maximum torque points for printing. Returns null when any input or the gearbox or motor
        /// dimensioning results are null.
        /// </summary>
        private static GearboxDimensioning SimoGearDimensioningForPrinting(
            MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
            GearBoxProductData gearBoxProduct, AdapterGearedMotorData adapterGearedMotorData)
        {
            if(motorProductDataWithThermalParams == null)
                return null;

            if (gearBoxProduct == null)
                return null;

            if (adapterGearedMotorData == null)
                return null;

            if (adapterGearedMotorData.GearBoxDimensioningResults == null)
                return null;

            if (adapterGearedMotorData.MotorCompleteDimensioningData == null)
                return null;

            // Evaluated again here so the printed flag follows the same switch as the
            // dimensioning.
            var useThermalModel = ThermalModelSwitch.UseThermalModel(motorProductDataWithThermalParams, gearBoxProduct);

            var ret = new GearboxDimensioning
            {
                UseThermalModel = useThermalModel,

                MechanicalUtilization = adapterGearedMotorData.GearBoxDimensioningResults?.MechanicalUtilization,
                MechanicalUtilizationOutputShaft = adapterGearedMotorData.GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft,

                OilSumpTemperature = adapterGearedMotorData.GearBoxDimensioningResults?.OilSumpTemperature,

                ThermalSpeed = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.ThermalLoadPoint?.X,
                ThermalUtilisation = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.ThermalUtilization,
                ThermalRequiredTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.ThermalLoadPoint?.Y,
                ThermalAvailableTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.AvailableThermalTorque,

                PeakLoadSpeed = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.PeakLoadPoint?.X,
                PeakLoadUtilisation = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.UtilizationAtPeakLoadPoint,
                PeakLoadRequiredTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.PeakLoadPoint?.Y,
                PeakLoadAvailableTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.AvailablePeakLoad,

                MaxTorqueSpeed = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.SpeedAtMaxPossibleTorque,
                MaxTorqueUtilisation = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.UtilizationOfMaxPossibleTorque,
                MaxTorqueRequiredTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.MaxPossibleTorque,
                MaxTorqueAvailableTorque = adapterGearedMotorData.MotorCompleteDimensioningData.DimensioningResults?.AvailabeMaxPossibleTorque
            };
            
            // The electrical braking utilization is compared with the maximum torque utilization
            // below; when it is higher, the braking load point replaces the maximum torque speed,
            // utilization and required torque, while the available torque keeps its value from the
            // dimensioning results.
            var electricalMaxUtilization = adapterGearedMotorData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult.MotorMaxElectricalTorqueUtilization;

            // This needs to be what the output says
            if (ret.MaxTorqueUtilisation != null && electricalMaxUtilization != null &&
                Siemens.Sizer.Significance.Compare.Double.IsGreater(electricalMaxUtilization.Value, ret.MaxTorqueUtilisation.Value))
            {
                ret.MaxTorqueSpeed = adapterGearedMotorData?.MotorCompleteDimensioningData
                    ?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
                ret.MaxTorqueUtilisation = adapterGearedMotorData?.MotorCompleteDimensioningData
                    ?.ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization;
                ret.MaxTorqueRequiredTorque = adapterGearedMotorData?.MotorCompleteDimensioningData
                    ?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y;
            }

            return ret;
        }

        /// <summary>
        /// Builds geared motor data for a combination that cannot be dimensioned: order numbers,
        /// adapter and gearbox match checks, total inertia and gearbox catalog values, with
        /// Irrelevant statuses, empty result objects and NaN or null placeholders for everything a
        /// dimensioning run would produce.
        /// </summary>
        private static AdapterGearedMotorData CreateAdapterGearedMotorDataNoOperational(
            MotorProductData motorProductData,
            GearBoxProductData gearboxProductData, GearBoxAdapterProductData gearBoxAdapterProductData, ConverterSeriesInfo freqConvSeriesInfo,
            ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo)
        {
            // Copies the motor product data into a new object with false as the last constructor
            // argument; the copy is used for all data built below.
            var newMotorProductData = new MotorProductData(motorProductData.DataId, motorProductData.OrderNumberAndShortOptionsMerged, 
                motorProductData.BasicData, motorProductData.OperationalData, motorProductData.Curves, false);

            var motorOrderNoOp = new OrderNumberOperations(newMotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                OrderNumberOperations.SplitShortOptions(newMotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions));
            
            var matchingAdapterMotorValid = ValidationResult.Ok;
            // The adapter-to-motor match is Error when none of the adapter's matching entries has
            // a motor article number mergeable with the motor order number; an empty matching list
            // therefore gives Error.
            if (!gearBoxAdapterProductData.MatchingData.Any(adapterMatchingData => 
                    OrderNumberOperations.IsMergeable(newMotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                    adapterMatchingData.MatchArtnumMotor)))
            {
                matchingAdapterMotorValid = ValidationResult.Error;
            }

            var gearboxOrderNoOp = new OrderNumberOperations(gearboxProductData.GeneralData.OrderNumber, 
                OrderNumberOperations.SplitShortOptions(gearboxProductData.GeneralData.ShortOptions));
            var adapterOrderNoOp = new OrderNumberOperations(gearBoxAdapterProductData.GeneralData.OrderNumber,
                OrderNumberOperations.SplitShortOptions(gearBoxAdapterProductData.GeneralData.ShortOptions));

            var matchingGearboxAdapterValid = ValidationResult.Ok;
            // The gearbox-to-adapter match is Error when the two order numbers cannot be merged.
            if (!OrderNumberOperations.IsMergeable(gearboxProductData.GeneralData.OrderNumber, 
                    gearBoxAdapterProductData.GeneralData.OrderNumber))
            {
                matchingGearboxAdapterValid = ValidationResult.Error;
            }

            // Only two statuses are checked here: basic data present gives Ok, and operational
            // data present gives Ok; every other status is Irrelevant because no dimensioning ran.
            var motorDimensioningStatus = new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant),
                new MotorDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant),
                new MotorDimensioningStatusConstraints(ValidationResult.Irrelevant),
                new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant),
                new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant),
                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant),
                (newMotorProductData.BasicData == null) ? ValidationResult.Error : ValidationResult.Ok,
                newMotorProductData.IsOperationalDataAvailable ? ValidationResult.Ok : ValidationResult.Error,
                ValidationResult.Irrelevant
            );

            // Missing basic or mechanical data counts as zero inertia rather than failing.
            var motorInertia = newMotorProductData.BasicData?.MotorInertia.Value ?? 0;
            var gearBoxInertiaRelatedToSpeedOut = gearboxProductData.MechanicalData?.Inertia.Value ?? 0;
            var gearBoxInertiaRelatedToSpeedIn = gearBoxAdapterProductData.MechanicalData?.Inertia.Value ?? 0;

            // Total inertia is the sum of the three inertias times the squared gearbox ratio, with
            // ratio 1 when missing. Example: 0.001 + 0.0002 + 0.0003 = 0.0015, times 10² gives
            // 0.15.
            var inertiaTotal = new SZDouble((motorInertia +
                                    gearBoxInertiaRelatedToSpeedOut + gearBoxInertiaRelatedToSpeedIn) *
                                   SZMath.Pow2(gearboxProductData.MechanicalData?.Ratio ?? 1));

            // Only the product data, an empty results object, the status, the total inertia and
            // the motor inertia are set; the remaining positions are null.
            var motorCompleteDimensioningData = new MotorCompleteDimensioningData(
                newMotorProductData,
                null,
                new RotaryMotorDimensioningResults(),
                motorDimensioningStatus,
                null,
                null,
                inertiaTotal,
                new SZDouble(motorInertia),
                null,
                null,
                null,
                null,
                null,
                null, null, null, null, null, null, null);

            // Gearbox values the product data can give are copied; those needing a calculation are
            // NaN or null.
            var gearboxGeneralData = new GearBoxData(
                gearboxProductData.GeneralData.Id,
                gearboxProductData.GeneralData.OrderNumber,
                gearboxProductData.GeneralData.TypeId,
                gearboxProductData.GeneralData.Type,
                gearboxProductData.GeneralData.TypeShort,
                gearboxProductData.MechanicalData?.Ratio ?? double.NaN,
                double.NaN,
                null,
                double.NaN,
                (gearboxProductData.MechanicalData?.InputSpeedMax.Value / gearboxProductData.MechanicalData?.Ratio) ?? double.NaN,
                gearboxProductData.MechanicalData?.OutputTorqueContinuous ?? new SZDouble(double.NaN),
                gearboxProductData.MechanicalData?.OutputTorqueEmergencyStop ?? new SZDouble(double.NaN),
                null,
                null,
                gearboxProductData.MechanicalData?.OutputTorqueEmergencyStop.Value ?? double.NaN,
                gearboxProductData.GeneralData.SizeIndex,
                gearboxProductData.MechanicalData?.InputSpeedMax ?? new SZDouble(double.NaN),
                gearboxProductData.MechanicalData?.Stages ?? 0,
                gearboxProductData.GeneralData.ShaftLength?.Value,
                gearboxProductData.GeneralData.ShaftDiameter?.Value,
                gearboxProductData.GeneralData.OutputType,
                gearboxProductData.MechanicalData?.InputSpeedMaxThermalTimeConstant,
                double.NaN,
                double.NaN,
                null,
                gearboxProductData.GeneralData.MaxAltitude,
                gearboxProductData.GeneralData.MaxTemperature);

            // Assembled from the pieces above; the adapter product data is copied into a new
            // object with the same general, mechanical and matching data.
            var adapterGearedMotorData = new AdapterGearedMotorData(
                motorCompleteDimensioningData.ProductData.DataId.MotorBaseTypeId,
                motorOrderNoOp.GetOrderNumberWithShortOptionsAsString(),
                gearboxOrderNoOp.GetOrderNumberWithShortOptionsAsString(),
                adapterOrderNoOp.GetOrderNumberWithShortOptionsAsString(),
                matchingAdapterMotorValid,
                matchingGearboxAdapterValid,
                ValidationResult.Irrelevant,
                motorCompleteDimensioningData,
                gearboxGeneralData,
                new GearBoxDimensioningStatus(ValidationResult.Irrelevant),
                new GearBoxDimensioningResults(),
                new GearBoxAdapterProductData(gearBoxAdapterProductData.GeneralData, gearBoxAdapterProductData.MechanicalData, gearBoxAdapterProductData.MatchingData),
                new GearBoxAdapterDimensioningStatus(ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant),
                new GearBoxAndAdapterCombinedDetailsResults(
                    new SZDouble(double.NaN),
                    null,
                    null,
                    new SZDouble(double.NaN),
                    null,
                    null,
                    new SZDouble(gearBoxInertiaRelatedToSpeedOut + gearBoxInertiaRelatedToSpeedIn),
                    new SZDouble(double.NaN),
                    null,
                    null
                ),
                freqConvSeriesInfo,
                motorManufacturerInfo,
                gearboxManufacturerInfo);

            return adapterGearedMotorData;
        }
        /// <summary>
        /// Runs the gearbox check, the adapter calculation and the geared motor dimensioning for
        /// one combination. It prepares system constraints, curve data for the motor and its
        /// alternative and brake-mode variants, a derater and a results calculator, then hands
        /// everything to GearedMotorChecks. The loads passed in act on the gearbox output.
        /// </summary>
        private AdapterGearedMotorDataWithLoads CalculateGearedMotorData(GetAdapterGearedMotorDetailsInput input,
            AllLoadsAtStage loadsOnGearboxOutput,
            (MotorProductData Motor, MotorProductData MotorAlternative, MotorProductData MotorBrake, List<CurrentPointInCurrentMap> CurrentMap,
                    GearBoxProductData GearBox, GearBoxAdapterProductData Adapter, MotorThermalParameterData ThermalParameter, (MechanicalBrakeProductData Primary, MechanicalBrakeProductData Standard) MechanicalBrakes) requiredProductsTuple,
            MotorVoltageData motorVoltageData,
            ConfigurationEngineServiceResult configurationResult4GearBox,
            Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4GearBox, Motor.DomainServices.ConfigurationEngine.MotorConfigurationConsequences consequences4Motor, string completeMotorOrderNumber,
            IGearboxChecks gearboxChecks,
            CancellationToken cancelToken)
        {
            // System constraints exist only when the converter data names a series for the
            // combination; otherwise null is passed into the dimensioning context.
            List<MotorFreqConvCombinationData> sysConstraints4Motor = null;
            var converterSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider.GetConverterSeriesIdForCombination();
            if(converterSeriesId.HasValue)
                sysConstraints4Motor = DbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(requiredProductsTuple.Motor.BasicData.SeriesId, converterSeriesId.Value);

            var motorProductDataWithThermal =
                new MotorProductDataWithThermalParameter(requiredProductsTuple.Motor,
                    requiredProductsTuple.ThermalParameter);

            // check the selected gearbox
            var gearBoxWithResults = gearboxChecks.CheckGearbox(requiredProductsTuple.GearBox, loadsOnGearboxOutput, configurationResult4GearBox?.PrimaryConsequenceDictionary,
                requiredProductsTuple.Motor.BasicData.CoolingMethod,
                requiredProductsTuple.Motor.IsOperationalDataAvailable
                    ? requiredProductsTuple.Motor.OperationalData.RatedPower
                    : new SZDouble(0.0),
                requiredProductsTuple.Motor.BasicData.ShaftHeight, new FilterApplicatorEmpty(),
                portfolioSelectionChecker: new PortfolioSettingsChecks(),
                gearboxDimSpecChecks: GearboxDimSpecChecks,
                adapterInfo: new AdapterInfoForGearboxCheck(requiredProductsTuple.Adapter.GeneralData.Type, requiredProductsTuple.Adapter.GeneralData.ShortOptions),
                useThermalModel: ThermalModelSwitch.UseThermalModel(motorProductDataWithThermal, requiredProductsTuple.GearBox));

            // calculate gearboxadapter output
            CalculateAdapterOutput adapterOutput = GearboxAdapterResultsCalculator.CalculateAdapterResults(
                new CalculateAdapterInput(requiredProductsTuple.Adapter, gearBoxWithResults.LoadsOnGearboxInput, consequences4GearBox));

            // create AdapterWithResults
            var adapterWithResults = new GearboxAdapterWithResults(requiredProductsTuple.Adapter,
                adapterOutput.DimensioningStatus, adapterOutput.DimensioningResults, 
                adapterOutput.LoadsOnAdapterInput, consequences4GearBox);

            // in configured case always the brake is available because with the choice brake = none the dimensioning of the motor would conflict
            // therefore this value is only false in DimSpec or PortfolioSettings case if it is not available in the MLFBBuilder
            bool mechanicalBrakeAvailable =
                consequences4Motor?.BrakeId == string.Empty ||
                    consequences4Motor?.BrakeId?.Length > 0 && requiredProductsTuple.MechanicalBrakes.Primary != null;

            List<MotorConverterConfCombination> motorFreqConvCombination = null;
            // Motor and converter configuration combinations are read only for a configured motor
            // primary order number and when the converter provider returns order numbers to
            // validate.
            if (input.ConfigurationResultsProvider?.MotorPrimaryOrderNumber != null)
            {
                // The third value of the split is not used.
                var (motorOrderNumber, motorShortOptions, dummy) =
                    ArticleWithQuantity.SplitOrderNumberAndShortOptions(input.ConfigurationResultsProvider.MotorPrimaryOrderNumber);

                var orderNumbersForUIOptionCombination = input.AuxiliaryInterfaces.ConverterDataProvider?.GetOrderNumbersForOptionCombinationValidation(cancelToken);
                if (orderNumbersForUIOptionCombination != null)
                    motorFreqConvCombination = DbAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(motorOrderNumber, motorShortOptions, orderNumbersForUIOptionCombination.OrderNumbers.ToList());
            }
            
            // Curves for the main motor at the motor terminal voltage, the standard supply system
            // and the ambient temperature.
            var motorCurveData = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorProductDataWithThermal, requiredProductsTuple.GearBox,
                input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, motorVoltageData.MotorTerminalVoltage);

            IMotorCurveDataContent motorAlternativeCurveData = null;
            if (requiredProductsTuple.MotorAlternative != null)
            {
                // The alternative motor's thermal parameters are loaded here because
                // GatherRequiredProducts only loaded those of the main motor.
                var thermalParameter = DbAdapterForMotor.GetThermalParameter4Motor(requiredProductsTuple.MotorAlternative.DataId.MotorBaseTypeId.ProductId);
                var motorAlternativeProductWithThermal =
                    new MotorProductDataWithThermalParameter(requiredProductsTuple.MotorAlternative,
                        thermalParameter);
                motorAlternativeCurveData = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorAlternativeProductWithThermal, requiredProductsTuple.GearBox,
                    input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, motorVoltageData.MotorTerminalVoltage);
            }

            IMotorCurveDataContent motorBrakeModeCurveData = null;
            if (motorVoltageData.HasSupplyFluctuations)
            {
                // When the brake-mode motor is null or has no curves, the main motor's data is
                // used, but at the fluctuation voltage; the main motor's thermal parameters are
                // reused in both cases.
                var motorProductDataWithThermalBrake = requiredProductsTuple.MotorBrake?.Curves == null
                    ? motorProductDataWithThermal
                    : new MotorProductDataWithThermalParameter(requiredProductsTuple.MotorBrake,
                        requiredProductsTuple.ThermalParameter);
                motorBrakeModeCurveData = MotorCurveDataHelper.GetMotorCurveData(MotorCurveDataProvider, motorProductDataWithThermalBrake, requiredProductsTuple.GearBox,
                    input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.StandardSupplySystem, input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, motorVoltageData.VoltageForCurveWithFluctuations);
            }

            var derater2Use = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductDataWithThermal, requiredProductsTuple.GearBox, 
                                  input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

            // The series flag decides whether the results calculator may calculate currents; it is
            // passed with the current map, which may be null.
            var currentCalculationAllowed = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(requiredProductsTuple.Motor.BasicData.SeriesId);

            // The results calculator combines environmental adjustments from the derater and axis
            // data, an empty speed utilization calculator, a time curve builder and encoder safety
            // checks for the configured motor order number and the safety settings.
            IMotorResultsCalculator motorResultsCalculator = new MotorResultsCalculator(
                new MotorEnvironmentalAdjustments(
                    new CurveBuilderFactory(), derater2Use, input.AuxiliaryInterfaces.AxisData), currentCalculationAllowed, new EmptySpeedUtilizationCalculator(), requiredProductsTuple.CurrentMap, null,
                new TimeCurveBuilder(),
                new MotorEncoderSafetyChecks(DbAdapterForMotor,
                input.ConfigurationResultsProvider?.MotorPrimaryOrderNumber,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                    input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel)
                , loadDataProvider: input.LoadRelatedData.LoadDataProvider);

            // True only when a brake is explicitly required; passed last to the dimensioning
            // together with mechanicalBrakeAvailable.
            bool isMechanicalBrake = (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired ==
                                      BrakeRequired.Yes);

            var gearedMotorStrategyContext =
                new GearedMotorDimensioningContext(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings, input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications, null, motorVoltageData, loadsOnGearboxOutput, sysConstraints4Motor);
            var gearedMotorData =
                GearedMotorChecks.CalculateSingleAdapterGearedMotorData(
                    gearedMotorStrategyContext, new GearedMotorChecks.GearedMotorDataAndCurves(gearBoxWithResults, adapterWithResults, requiredProductsTuple.Motor, requiredProductsTuple.Motor.OperationalData?.RatedTorque.Value ?? 0, requiredProductsTuple.MotorAlternative, requiredProductsTuple.MechanicalBrakes.Primary,
                        (motorCurveData, motorAlternativeCurveData, motorBrakeModeCurveData)),
                    new GearedMotorChecks.AuxiliaryInterfaces(new PortfolioSettingsChecks(), MotorDimSpecChecks, input.AuxiliaryInterfaces.CheckMotorConverterCombination, new FilterApplicatorEmpty(), motorResultsCalculator,
                        input.AuxiliaryInterfaces.ConverterDataProvider, input.AuxiliaryInterfaces.AxisData),
                    new GearedMotorChecks.ConfigurationData(input.UseConfiguration, consequences4Motor, motorFreqConvCombination, completeMotorOrderNumber), mechanicalBrakeAvailable, input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake, isMechanicalBrake);

            return gearedMotorData;
        }
        /// <summary>
        /// Returns false, without throwing, when the data id, gearbox order number or adapter order
        /// number is missing, so Execute returns its empty result. Missing settings, and a missing
        /// configuration provider while configuration is used, throw ArgumentNullException instead.
        /// </summary>
        private static bool CheckInputParameters(GetAdapterGearedMotorDetailsInput input)
        {
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() == true ||
                string.IsNullOrEmpty(input.DataId?.GearboxFullOrderNo) ||
                string.IsNullOrEmpty(input.DataId?.AdapterFullOrderNo))
                return false;

            // Ambient conditions are needed for the curve data and the derater, so their absence
            // is treated as a caller error.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
                throw new ArgumentNullException(nameof(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions));

            if (input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications == null ||
                input.PortfolioAndDimSpecSettings?.GearedSpecificDimSpecs == null)
                throw new ArgumentNullException(nameof(input.PortfolioAndDimSpecSettings));
            
            // Configuration use needs a provider for the configuration results; without one this
            // throws rather than running as if nothing was configured.
            if (input.UseConfiguration && input.ConfigurationResultsProvider == null)
                throw new ArgumentNullException(nameof(input.ConfigurationResultsProvider));

            return true;
        }
    }
}
