/*
 * Validates one selected drive-system motor together with its gearbox and returns the combined
 * dimensioning result. Execute checks the input, loads the motor and gearbox from the database,
 * and asks the input's configuration results provider for converter and gearbox configuration
 * results. It then derives loads, brake data, curve data and a derater, and runs the geared-motor
 * check. The outcome, together with a braking resistor check, goes into one
 * ValidateDriveSystemResult. Missing products or operational data end the run early with an
 * error-only status, and failed input checks return a result whose fields are all null.
 */
using Shared.Axis.DomainModel;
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
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.GearedMotorStrategyImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.ApplicationServices.VS_ValidateDriveSystem
{
    /// <summary>
    /// Validates dimensioning of a motor-motor(or converter)-system system.
    /// </summary>
    public class ValidateDriveSystemServiceJob : ServiceJobExBase<ValidateDriveSystemInput, ValidateDriveSystemResult>
    {
        /// <summary>
        /// Database Adapter for motor products.
        /// </summary>
        public IDBAdapterForMotors DbAdapterForMotor { get; }

        /// <summary>
        /// Database Adapter for motor series.
        /// </summary>
        public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }

        /// <summary>
        /// Checks the gearbox and its components.
        /// E.g. gearbox's rating plates, dimensions, load limits etc.
        /// </summary>
        public IGearboxChecksFactory GearboxChecksFactory { get; }

        /// <summary>
        /// Determines the curve data.
        /// </summary>
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }

        /// <summary>
        /// Provides instances of <see cref="IDeraterFactory"/>.
        /// </summary>
        public IDeraterFactoryProvider DeraterFactoryProvider { get; }

        /// <summary>
        /// Checks that can be made before ApplicationServiceInput is created.
        /// For example, checks whether core/shaft load is in the safe area according to datasheet.
        /// </summary>
        public IGearboxDimSpecChecks GearboxDimSpecChecks { get; }

        /// <summary>
        /// This constructor only exists due to the fact that there is no 'DataAccess()'-constructor in C#.
        /// </summary>
        public ValidateDriveSystemServiceJob(IServiceInfrastructure serviceInfrastructure,
                                             IDBAdapterForMotors dbAdapterForMotor,
                                             IDBAdapterForMotorSeries dbAdapterForMotorSeries,
                                             IGearboxChecksFactory gearboxChecksFactory,
                                             IMotorCurveDataProvider motorCurveDataProvider,
                                             IDeraterFactoryProvider deraterFactoryProvider,
                                             IGearboxDimSpecChecks gearboxDimSpecChecks)
            : base(serviceInfrastructure)
        {
            // Dependencies are stored as given, with no null checks. Execute calls the motor
            // adapter, series adapter, checks factory, curve data provider and derater factory
            // provider directly, and passes the dim-spec checks on to the gearbox check, so each
            // one must be set before Execute runs.
            DbAdapterForMotor = dbAdapterForMotor;
            DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            GearboxChecksFactory = gearboxChecksFactory;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            GearboxDimSpecChecks = gearboxDimSpecChecks;
        }

        /// <summary>
        /// Executes the main service/calculation/method without doing the checks whether the input is instantiated or not.
        /// </summary>
        /// <param name="input">The input of the service job.</param>
        /// <param name="progress">Contains information for progress observers.</param>
        /// <param name="cancelToken">Lets the service job execution search for requests for operation cancellation.</param>
        public override ValidateDriveSystemResult Execute(ValidateDriveSystemInput input,
                                                          CancelableProgress<int> progress,
                                                          CancellationToken cancelToken)
        {
            // Progress is reported once, at 1, before any work starts; the double is cast to int
            // for the report, so 1.0 is reported as 1.
            double reportedProgress = 1;
            progress?.Report((int)reportedProgress, cancelToken);
            // Cancellation is checked here and again between the expensive steps further down. A
            // cancelled token throws OperationCanceledException, so a cancelled run returns no
            // partial result.
            cancelToken.ThrowIfCancellationRequested();

            // This all-null result is what the method returns when CheckInputParameters rejects
            // the input; none of the database or calculation steps run in that case.
            var result = new ValidateDriveSystemResult(null, null, null, null, null, null, null, null, null, null, null, null);

            // CheckInputParameters also compares the base type of the data id with the provider's
            // primary order number, so that comparison runs before any database access.
            if (CheckInputParameters(input))
            {
                // The voltage data is built only from the permanently divergent supply voltage in
                // the dimensioning settings. The same object is reused later for the sizing
                // context and for the converter derating data, so every step works with one
                // voltage basis.
                var driveSystemVoltageData = new DriveSystemVoltageData(input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages.PermanentlyDivergentSupplyVoltage, false, 0);
                cancelToken.ThrowIfCancellationRequested();

                // Only the plain and STF drive-system voltages are copied into the lookup
                // information that selects the motor below.
                var driveSystemVoltageInformation = new DriveSystemVoltageInformation(driveSystemVoltageData.DriveSystemVoltage, driveSystemVoltageData.DriveSystemVoltageWithStf);

                // The motor is looked up by base type, voltage, dimensioning specifications and
                // motor solution. Because DataId is reached with ?., a null id reaches the adapter
                // as a null base type, although CheckInputParameters has already rejected an id
                // whose base type is missing.
                var sizerDriveSystemProduct = DbAdapterForMotor.GetDriveSystemMotorByConditions(input.DataId?.MotorBaseTypeId,
                                                                                                driveSystemVoltageInformation,
                                                                                                input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                                                                                                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution,
                                                                                                cancelToken);

                // A missing motor ends the validation with an error-only status and no further
                // data.
                if (sizerDriveSystemProduct == null)
                {
                    return ReturnWithProductNotInDbValidationError();
                }

                // Later steps read rated torque, rated speed, frequency and efficiency from
                // OperationalData through .Value, so a motor without operational data has to stop
                // here with its own status.
                if (!sizerDriveSystemProduct.IsOperationalDataAvailable)
                {
                    return ReturnWithOperationalDataNotAvailable();
                }

                // The gearbox is found by its full order number, together with the mounting
                // position and lubricant type from the dimensioning settings. It is needed for the
                // loads, the gearbox check, the thermal model switch and the derater.
                GearBoxProductData gearboxProduct = DbAdapterForMotor.GetGearBoxByFullOrderNo(input.DataId?.GearboxFullOrderNo,  
                                                                                              input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs.MountingPosition, 
                                                                                              input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.GearLubricantType);
                // A missing gearbox returns the same error-only result as a missing motor, so a
                // caller cannot tell from the result which of the two was missing.
                if (gearboxProduct == null)
                {
                    return ReturnWithProductNotInDbValidationError();
                }

                cancelToken.ThrowIfCancellationRequested();

                // The loads passed to the gearbox check and to the sizing context are the most
                // asymmetric load data for the motor's rated torque and rated speed on this
                // gearbox.
                var allLoadsAtStage = input.LoadRelatedData.LoadDataProvider.GetMostAsymmetricLoadData(sizerDriveSystemProduct.OperationalData.RatedTorque.Value,
                                                                                                          sizerDriveSystemProduct.OperationalData.RatedSpeed.Value,
                                                                                                          gearboxProduct,
                                                                                                          null,
                                                                                                          false);

                (ConfigurationEngineServiceResult configurationResults4Converter, ConfigurationEngineServiceResult configurationResults4Gearbox)
                    = input.ConfigurationResultsProvider.GetConfigurationResults(sizerDriveSystemProduct, cancelToken);

                // The converter order number comes from the same provider property that
                // CheckInputParameters compared with the data id's base type. It is passed into
                // the configuration data of the geared-motor check.
                var converterOrderNumber = input.ConfigurationResultsProvider.MotorPrimaryOrderNumber;

                // The braking resistor id is read from the gearbox configuration results, while
                // the frequency converter information just below comes from the converter results.
                // The two are combined only in CheckBrakingResistor.
                var brakingResistorId = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationResults4Gearbox.PrimaryConsequenceDictionary,
                                                                                                ConfigurationConsequenceList.BrakingResistorID);

                var frequencyConverterInfo = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationResults4Converter.PrimaryConsequenceDictionary,
                                                                                                     ConfigurationConsequenceList.FrequencyConverter);

                // The motor configuration consequences are taken from the converter
                // configuration's primary dictionary. They drive the mechanical brake lookup, the
                // brake suitability flag and the configuration data of the geared-motor check.
                MotorConfigurationConsequences motorConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(configurationResults4Converter.PrimaryConsequenceDictionary);

                // The mechanical brake product is chosen from the brake required by the
                // configuration consequences, using the motor adapter; the input's log action is
                // passed along for messages.
                var mechBrakeProductData = MechanicalBrakesHelper.GetMechanicalBrakeRequiredByConfig(DbAdapterForMotor, 
                                                                                                     motorConsequences, 
                                                                                                     input.LogAction);


                // The current map stays null unless the motor's basic data selects the current-map
                // calculation method. The null or loaded list then goes straight into
                // MotorResultsCalculator.
                List<CurrentPointInCurrentMap> currentMap4CurrentCalculation = null;
                if (CurrentCalculationMethod.CurrentMap == sizerDriveSystemProduct.BasicData.CurrentCalculationMethod)
                {
                     // The map is looked up by base type order number, short options, connection
                     // and frequency. The frequency is cast to int, which drops any fraction, so
                     // 50.0 becomes 50 and 59.9 becomes 59.
                     currentMap4CurrentCalculation = DbAdapterForMotor.GetCurrentMap4Motor(sizerDriveSystemProduct.DataId.GetBaseTypeOrderNumber(),
                                                                                            sizerDriveSystemProduct.DataId.GetBaseTypeShortOptions(),
                                                                                            sizerDriveSystemProduct.OperationalData.Connection,
                                                                                            (int)sizerDriveSystemProduct.OperationalData.Frequency.Value,
                                                                                            null);
                }

                cancelToken.ThrowIfCancellationRequested();

                // The factory builds a gearbox check from the geared dim specs, portfolio settings
                // and load provider, and CheckGearbox then runs it against the gearbox, the loads,
                // the converter consequences and the motor's cooling, rated power and shaft
                // height. Whether the thermal model is used is decided from the motor (paired with
                // a null thermal parameter) and the gearbox. The result is passed into the
                // geared-motor calculation below.
                GearBoxWithResults gearBoxCheckResult = GearboxChecksFactory.GetGearboxCheck(input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                                                                                                   input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                                                                   input.LoadRelatedData.LoadDataProvider)
                                                                                                   .CheckGearbox(gearboxProduct,
                                                                                                                 allLoadsAtStage,
                                                                                                                 configurationResults4Converter.PrimaryConsequenceDictionary,
                                                                                                                 sizerDriveSystemProduct.BasicData.CoolingMethod,
                                                                                                                 GetRatedPower(sizerDriveSystemProduct),
                                                                                                                 sizerDriveSystemProduct.BasicData.ShaftHeight,
                                                                                                                 new FilterApplicatorEmpty(),
                                                                                                                 new PortfolioSettingsChecks(),
                                                                                                                 GearboxDimSpecChecks,
                                                                                                                 null,
                                                                                                                 ThermalModelSwitch.UseThermalModel(new MotorProductDataWithThermalParameter(sizerDriveSystemProduct,null), gearboxProduct));

                cancelToken.ThrowIfCancellationRequested();

                // Brake suitability counts as performed when the configured brake id is empty, or
                // when it is non-empty and a brake product was found; this flag is passed to the
                // geared-motor calculation.
                bool isBrakeSuitabilityPerformed = GetBrakeSuitabilityPerformed(motorConsequences,
                                                                                mechBrakeProductData);

                // determine the curve data that should be used for the check process
                IMotorCurveDataContent curveData2Use = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, sizerDriveSystemProduct);

                  // determine the derater that should be used for the check process
                IDerater derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider,
                                                                        new MotorProductDataWithThermalParameter(sizerDriveSystemProduct,null),
                                                                        gearboxProduct,
                                                                        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

                // Whether the motor calculator may compute currents is decided per motor series,
                // not per product.
                bool allowCurrentCalculation = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(sizerDriveSystemProduct.BasicData.SeriesId);

                // The motor calculator combines environmental adjustments (curve builder, the
                // derater chosen above and the axis data) with the current-calculation flag, the
                // optional current map and encoder safety checks. Those safety checks are built
                // from the safety actual value sensing and safety integrity level settings. The
                // speed-utilization calculator and time-curve builder are the empty variants.
                IMotorResultsCalculator calculatorForMotorData = new MotorResultsCalculator(new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), 
                                                                                                                            derater,
                                                                                                                            input.AuxiliaryInterfaces.AxisData),
                                                                                            allowCurrentCalculation,
                                                                                            new EmptySpeedUtilizationCalculator(),
                                                                                            currentMap4CurrentCalculation,
                                                                                            null,
                                                                                            new TimeCurveBuilderEmpty(),
                                                                                            new DriveSystemEncoderSafetyChecks(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                                                                                                                                input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel),
                                                                                            null);


                // A mechanical brake counts as required only when the specification is exactly
                // BrakeRequired.Yes; every other value yields false.
                var mechanicalBrakeIsRequired =
                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.BrakeRequired == BrakeRequired.Yes;

                // The sizing context bundles the portfolio settings, geared dim specs,
                // dimensioning specifications, the voltage data from above and the asymmetric
                // loads for the geared-motor calculation.
                GearedMotorDimensioningContext sizingContextForGearbox = new GearedMotorDimensioningContext(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
                                                                                                                    input.PortfolioAndDimSpecSettings.GearedSpecificDimSpecs,
                                                                                                                    input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications,
                                                                                                                    null,
                                                                                                                    driveSystemVoltageData,
                                                                                                                    allLoadsAtStage,
                                                                                                                    null);

                // This is the central calculation. It combines the gearbox check result, the
                // motor, its rated torque, the brake product and the curve data with the auxiliary
                // checks and the configuration data. Its output supplies the required output
                // frequency and motor loads used below, and almost every field of the final
                // result.
                GearedMotorOrDriveSystemDataWithLoads gearedMotorOrDriveSystemDataWithLoads 
                    = GearedMotorChecks.CalculateSingleDirectlyGearedMotorData(sizingContextForGearbox,
                                                                               new GearedMotorChecks.GearedMotorDataAndCurves(gearBoxCheckResult,
                                                                                                                              sizerDriveSystemProduct,
                                                                                                                              sizerDriveSystemProduct.OperationalData.RatedTorque.Value,
                                                                                                                              null,
                                                                                                                              mechBrakeProductData,
                                                                                                                              (curveData2Use, null, null)),
                                                                               new GearedMotorChecks.AuxiliaryInterfaces(new PortfolioSettingsChecks(), new DriveSystemDimSpecChecks(),
                                                                                                             input.AuxiliaryInterfaces.CheckMotorConverterCombination, new FilterApplicatorEmpty(),
                                                                                                             calculatorForMotorData, input.AuxiliaryInterfaces.ConverterDataProvider, input.AuxiliaryInterfaces.AxisData),
                                                                               new GearedMotorChecks.ConfigurationData(true, motorConsequences, null, converterOrderNumber),
                                                                               isBrakeSuitabilityPerformed,
                                                                               input.LoadRelatedData.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
                                                                               mechanicalBrakeIsRequired);

                // The check before the converter and braking resistor steps is placed after the
                // geared-motor calculation, whose output those steps need.
                cancelToken.ThrowIfCancellationRequested();

                // The derating data needs the required output frequency that only the geared-motor
                // calculation provides, so it cannot be built earlier. The pulse frequency may be
                // null when none is specified.
                var relevantData4FreqConvDeratingFactors = new RelevantData4FreqConvDeratingFactors(input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions,
                                                                                                    driveSystemVoltageData.DriveSystemVoltage,
                                                                                                    GetPulseFrequency(input),
                                                                                                    gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.RequiredOutputFrequency);

                // The braking resistor is checked with the ids from both configuration results,
                // the derating data, the motor's efficiency, the loads on the motor and the
                // input's braking resistor dimensioning.
                DriveSystemBrakingResistorDimensioningResults brakingResistorCheckData = CommonDriveSystemFunctions.CheckBrakingResistor(brakingResistorId,
                                                                                                                                        frequencyConverterInfo,
                                                                                                                                        relevantData4FreqConvDeratingFactors,
                                                                                                                                        sizerDriveSystemProduct.OperationalData.Efficiency.Value,
                                                                                                                                        gearedMotorOrDriveSystemDataWithLoads.LoadsOnMotor,
                                                                                                                                        input.BrakingResistorDimensioning);

                cancelToken.ThrowIfCancellationRequested();

                // The final result is filled from the geared-motor data, both configuration
                // results and the braking resistor status. The status is read with ?., so a null
                // check result gives a null resistor status instead of an exception.
                result = new ValidateDriveSystemResult(gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.DimensioningStatus,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.GearBoxDimensioningStatus,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.RequiredOutputFrequency,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.SumOfInternalInertia.Value,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.GearboxFitsMotor,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.OkServiceFactor,
                                                       configurationResults4Converter,
                                                       configurationResults4Gearbox,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData.MechanicalBrakeCheckStatus,
                                                       brakingResistorCheckData?.BrakingResistorDimensioningStatus,
                                                       gearedMotorOrDriveSystemDataWithLoads.GearedMotorOrDriveSystemData.GearBoxData);
            }

            // The returned value is either the all-null result from a failed input check or the
            // full result built above; the early returns leave the method before this line.
            return result;
        }

        /// <summary>
        /// Converts the optional pulse frequency setting to its integer value, and returns null
        /// when no pulse frequency is specified.
        /// </summary>
        private static int? GetPulseFrequency(ValidateDriveSystemInput input)
        {
            return input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.PulseFrequency == null
                ? default(int?)
                : input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications.PulseFrequency.Value.GetPulseFrequencyFromEnum();
        }

        private static IDictionary<string, object> GetPrimaryConsequences(IConfigurationStatus configurationStatus4Motor)
        {
            return configurationStatus4Motor?.ConfigurationConsequence?.PrimaryConsequenceDictionary;
        }

        private static bool IsConfigurationResultStateOK(IConfigurationStatus configurationStatus4Motor)
        {
            if (configurationStatus4Motor == null)
            {
                return false;
            }

            return configurationStatus4Motor.ResultStatus.State == ResultState.Ok;
        }

        private static bool IsValueForConverterMountingAvailable(MotorProductData motorProductData)
        {
            var operationalData = motorProductData.OperationalData;

            if (operationalData == null)
            {
                return false;
            }

            return operationalData.InverterMounting.HasValue;
        }

        /// <summary>
        /// Returns the rated power from the operational data, or a zero value when operational data
        /// is missing. In Execute the operational data has already been checked at this point, so
        /// the zero case does not arise there.
        /// </summary>
        private static SZDouble GetRatedPower(MotorProductData motorProductData)
        {
            if (!motorProductData.IsOperationalDataAvailable)
            {
                return new SZDouble(0);
            }

            return motorProductData.OperationalData.RatedPower;
        }

        /// <summary>
        /// Traces: brake id "" gives true; a non-empty id with a brake product gives true; a
        /// non-empty id with no product gives false. Null consequences or a null id give false,
        /// because the ?. comparisons with string.Empty and with 0 are then false.
        /// </summary>
        private static bool GetBrakeSuitabilityPerformed(MotorConfigurationConsequences motorConsequences,
                                                         MechanicalBrakeProductData mechanicalBrakeProductData)
        {
            return (motorConsequences?.BrakeId == string.Empty
                || (motorConsequences?.BrakeId?.Length > 0
                    && mechanicalBrakeProductData != null));
        }

        private static bool IsConfigEngineServiceInputSuitable(ConfigurationEngineServiceInput configurationEngineServiceInput)
        {
            return configurationEngineServiceInput != null && configurationEngineServiceInput.ConfigContext != null;
        }

        /// <summary>
        /// Returns false, so that Execute returns the all-null result, when the data id or its base
        /// type is missing, when the dimensioning or geared specifications are null, or when the
        /// ambient conditions are null.
        /// </summary>
        private static bool CheckInputParameters(ValidateDriveSystemInput input)
        {
            // A null DataId makes the ?. expression null, and ?? true turns that into a rejection,
            // just as a missing base type does.
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true)
            {
                return false;
            }

            // This comparison runs only after the data id has passed, and before the settings are
            // checked, so it also runs for input that a later check here rejects.
            CommonFunctions.ThrowOnBaseTypeAndArticleMismatch(input.DataId.GetBaseTypeOrderNumber(), input.ConfigurationResultsProvider.MotorPrimaryOrderNumber);

            // Both the motor dimensioning specifications and the geared-specific dim specs are
            // read without null checks in Execute, so either one being null rejects the input.
            if (input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications == null || input.PortfolioAndDimSpecSettings?.GearedSpecificDimSpecs == null)
            {
                return false;
            }

            // The ambient conditions are needed later for the derater and the converter derating
            // data.
            if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the result for a missing motor or gearbox: every sub-status of the motor
        /// dimensioning status is default-constructed, the three overall validation results are
        /// Error, and every other result field is null.
        /// </summary>
        private static ValidateDriveSystemResult ReturnWithProductNotInDbValidationError()
        {
            // If a valid configuration exists (after motor base type selection and position and number tag selection)
            // but the corresponding set of products were not found in database, the return code will only contain the relevant
            // error code.

            return new ValidateDriveSystemResult(new MotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(),
                                                                             new MotorDimensioningStatusMains(),
                                                                             new MotorDimensioningStatusConstraints(),
                                                                             new MotorDimensioningStatusLoadMotor(),
                                                                             new MotorDimensioningStatusPortfolioSettings(),
                                                                             new MotorDimensioningStatusDimensioningSpecs(),
                                                                             ValidationResult.Error,
                                                                             ValidationResult.Error,
                                                                             ValidationResult.Error),
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    null);
        }

        /// <summary>
        /// Unlike the missing-product result, every sub-status here is set to Ok and only the three
        /// overall validation results are Error, so the failure is not tied to any single check;
        /// every other result field is null.
        /// </summary>
        private static ValidateDriveSystemResult ReturnWithOperationalDataNotAvailable()
        {
            // If a valid configuration exists and the motor has been found in the DB, but the DB doesn't contain operational data
            // (e.g. P, V0, I0, I2N, I4N, M0, MN, M4N, JMot, IA/IN, Idc, TA, TStart, wN, n_max, Length, fB), the return code will
            // only contain the relevant error code.

            return new ValidateDriveSystemResult(new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Ok, ValidationResult.Ok),
                new MotorDimensioningStatusMains(ValidationResult.Ok, ValidationResult.Ok, ValidationResult.Ok),
                new MotorDimensioningStatusConstraints(ValidationResult.Ok),
                new MotorDimensioningStatusLoadMotor(ValidationResult.Ok),
                new MotorDimensioningStatusPortfolioSettings(ValidationResult.Ok),
                new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Ok),
                ValidationResult.Error,
                ValidationResult.Error,
                ValidationResult.Error),
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null);
        }
    }
}
