/*
 * Checks whether one motor is valid for a request and returns a ValidateMotorResult holding a
 * dimensioning status, currents, inertia, output frequency and brake check results. Execute runs a
 * fixed sequence of stages: input checks, motor voltage information, product data lookup,
 * converter combinations, load data, configuration consequences, brake and curve data, and then a
 * MotorResultsCalculator run whose output feeds the electrical and mechanical brake checks. An
 * early failure returns a prebuilt result whose status marks the failing area and leaves every
 * other field at its default. The injected adapters and providers are assigned once in the
 * constructor and are only read after that, and the cancellation token is checked between most
 * stages.
 */
using Newtonsoft.Json;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Enums;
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
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.Motor.ApplicationServices.VS_ValidateMotor
{
    /// <summary>
    /// Holds the database adapters, providers and checkers that Execute uses, each exposed through
    /// a read-only property.
    /// </summary>
    public class ValidateMotorServiceJob : ServiceJobExBase<ValidateMotorInput, ValidateMotorResult>
    {
        public IDBAdapterForMotors DbAdapterForMotor { get; }
        public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
        public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
        public IMotorCurveDataProvider MotorCurveDataProvider { get; }

        public IDeraterFactoryProvider DeraterFactoryProvider { get; }

        public IMotorDimSpecChecks MotorDimSpecChecks { get; }
        public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        public ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

        /// <summary>
        /// Stores each dependency exactly as given without checking for null, so a null argument
        /// only shows up when Execute reaches the stage that uses it.
        /// </summary>
        public ValidateMotorServiceJob(IServiceInfrastructure serviceInfrastructure, 
            IDBAdapterForMotors dbAdapterForMotor,
            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IMotorDimSpecChecks motorDimSpecChecks,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            ISpeedUtilizationCalculatorFactory speedUtilizationFactory) : base(serviceInfrastructure)
        {
            DbAdapterForMotor = dbAdapterForMotor;
            DbAdapterForMotorSeries = dbAdapterForMotorSeries;
            DbAdapterForSysConstr = dbAdapterForSysConstr;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorDimSpecChecks = motorDimSpecChecks;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            SpeedUtilizationFactory = speedUtilizationFactory;
        }

        /// <summary>
        /// Returns an all-default result when CheckInputParameters rejects the input, a prebuilt
        /// error result when voltage, converter, DC-link or product data are missing, and the
        /// computed result otherwise; a cancellation request raises OperationCanceledException
        /// through ThrowIfCancellationRequested.
        /// </summary>
        public override ValidateMotorResult Execute(ValidateMotorInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Progress is reported once, with the value 1, before any work starts; a null progress
            // object is allowed and only skips the report.
            const int progressInterval = 1;
            if (null != progress)
            {
                var progressValue = (int)progressInterval;
                progress.Report(progressValue, cancelToken);
            }
            cancelToken.ThrowIfCancellationRequested();

            // All eight constructor arguments are default, so this is what callers receive when
            // the input fails the parameter check: no status, no currents and no brake data.
            var validMotorResult = new ValidateMotorResult(default, default, default, default, default, default, default, default);

            // 1 Check input parameters
            if (!CheckInputParameters(input))
            {
                return validMotorResult;
            }

            // 2 Motor Voltage
            var motorVoltageInformation =
                MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(
                input.DataId.MotorBaseTypeId, input.ConverterDataProvider, cancelToken);

            // A null information object, a null list and an empty list all lead to the
            // product-not-in-database result, the same one returned when the product lookup fails.
            if (motorVoltageInformation == null ||
                motorVoltageInformation.PossibleMotorVoltageData == null ||
                motorVoltageInformation.PossibleMotorVoltageData.Count == 0)
            {
                SizerLogger?.Info("VS_ValidateMotor-- No valid motor voltage data could be gathered");

                return ReturnWithProductNotInDBValidationError();
            }

            // Rejects only when every candidate voltage entry lacks a converter series name, so
            // one named entry is enough to continue; the list is known to be non-empty here, so
            // All cannot pass on an empty list.
            if (motorVoltageInformation.PossibleMotorVoltageData.All(x => string.IsNullOrEmpty(x.AssumedOrSelectedFreqConvSeriesInfo?.SeriesName)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                return ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError();
            }

            // Likewise rejects only when every entry has a NaN DC-link voltage; entries with NaN
            // can still remain in the list and are passed on to later stages.
            if (motorVoltageInformation.PossibleMotorVoltageData.All(x => Double.IsNaN(x.DcLinkVoltage)))
            {
                SizerLogger?.Info("VS_ValidateGearedMotor-- No freq conv data could be gathered for the assumed freq conv series id");
                return ReturnWithDCLinkVoltageDataNotAvailableValidationError();
            }

            // 3 MotorProductData
            var motorProductData =
                MotorQueryHelper.FetchMotorProduct(DbAdapterForMotor, input.DataId, motorVoltageInformation,
                input.Specifications, input.PortfolioSelectionSettings.MotorSolution, input.StandardSupplySystem, cancelToken);

            cancelToken.ThrowIfCancellationRequested();

            if (motorProductData == null)
            {
                SizerLogger?.Info("VS_ValidateMotor-- No valid motor product data could be found");
                return ReturnWithProductNotInDBValidationError();
            }

            // Stops here because later stages read RatedTorque, RatedSpeed, MaxSpeed, Frequency
            // and other operational values without checking them.
            if (!motorProductData.IsOperationalDataAvailable)
            {
                SizerLogger?.Info("VS_ValidateMotor-- No valid motor operational data could be found");
                return ReturnWithOperationalDataNotAvailable();
            }

            // 4 Load FrequencyConvCombinations
            var convSeriesId = input.ConverterDataProvider.GetConverterSeriesIdForCombination();

            var combinationMotorFreqConvList = GetMotorFreqConvCombinations(
                motorProductData,
                convSeriesId);

            cancelToken.ThrowIfCancellationRequested();

            // 5 LoadData
            var loadData = input.LoadDataProvider.GetMostAsymmetricLoadData(
              motorProductData.OperationalData.RatedTorque.Value,
              motorProductData.OperationalData.RatedSpeed.Value,
              gearboxData: null,
              adapterData: null,
              suppressGearboxThermalLosses: false);

            cancelToken.ThrowIfCancellationRequested();

            // 6 External configuration
            var results = input.MotorConfigResultsProvider.GetConfigurationResult(cancelToken);

            var configurationConsequences =
                ExtractMotorConfigurationConsequences.ExtractConsequences(results.PrimaryConsequenceDictionary);

            // 7 Brakes
            var hasSafeStateRequest = false;

            // Handled below as possibly null: this value decides whether a non-empty brake id
            // counts as a safe-state request and supplies the catalog data for the brake check.
            var requiredMechanicalBrakeData = MechanicalBrakesHelper.GetMechanicalBrakeRequiredByConfig(
               DbAdapterForMotor, configurationConsequences, input.LogAction);

            // 8 Motor curve data
            var motorCurveData2Use = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(
                MotorCurveDataProvider, motorProductData);

            // 9 Determine data for dimensioning
            cancelToken.ThrowIfCancellationRequested();

            // Picks the voltage entry used for dimensioning from the product's converter series id
            // and the converter series infos; its converter series is used for the current map and
            // its terminal voltage for speed utilization.
            var motorVoltageData2UseForDimensioning = motorVoltageInformation.GetVoltageDataForDimensioning(
                motorProductData.OperationalData.FreqConvSeriesId,
                input.AuxiliaryInterfaces.ConverterDataProvider.GetRelevantConverterSeriesInfos());

            // 11 Check current maps
            List<CurrentPointInCurrentMap> currentMap = null;

            // A current map is fetched only for motors whose calculation method is CurrentMap and
            // stays null otherwise; the frequency is cast to int, so a value of 50.9 becomes 50.
            if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
                currentMap = DbAdapterForMotor.GetCurrentMap4Motor(
                     motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
                     motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
                     motorProductData.OperationalData.Connection,
                     (int)motorProductData.OperationalData.Frequency.Value,
                     motorVoltageData2UseForDimensioning.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);

            // 12 Determine speed utilization calculations
            cancelToken.ThrowIfCancellationRequested();

            // Read from the assumed or selected motor cable length, and null when the
            // specifications or the length are missing.
            var cableCrossSectionArea = input.Specifications?.AssumedOrSelectedMotorCableLength?.Value;
            var defaultResistancePerMeter = motorProductData.OperationalData.DefaultResistancePerMeter?.Value;

            var cableData4SpeedUtilization = new PowerCableData4SpeedUtilization(cableCrossSectionArea,
                                                                 defaultResistancePerMeter,
                                                                 input.AuxiliaryInterfaces.PowerCableInfoProvider);

            // Chooses the calculator from the motor solution, the motor technology and whether the
            // converter is integrated; the result is handed to MotorResultsCalculator below.
            var speedUtilizationCalculator = this.SpeedUtilizationFactory.CreateCalculator(
                input.PortfolioSelectionSettings.MotorSolution,
                motorProductData.BasicData.MotorTechnology,
                input.PortfolioSelectionSettings.IsConverterIntegrated,
                motorVoltageData2UseForDimensioning.MotorTerminalVoltage,
                motorProductData.OperationalData.MaxSpeed.Value,
                motorCurveData2Use,
                cableData4SpeedUtilization);

            // The positional nulls leave optional inputs out, the filter applicator is an empty
            // one, and the true flag and the dimensioning spec checks are fixed for this path.
            var calculateMotorInput = new CalculateMotorInput(
                 motorProductData,
                 motorCurveData2Use,
                 null,
                 null, null, null,
                 new FilterApplicatorEmpty(),
                 new PortfolioSettingsChecks(),
                 input.PortfolioSelectionSettings,
                 motorDimSpecChecks: MotorDimSpecChecks,
                 input.Specifications,
                 configurationConsequences,
                 true,
                 loadData,
                 motorVoltageData2UseForDimensioning,
                 combinationMotorFreqConvList,
                 null,
                 input.ConverterDataProvider,
                 input.CheckMotorConverterCombination,
                 input.AxisDataForMotors,
                 requiredMechanicalBrakeData,
                 adjustedMotorData: null);

            // Built from the product data paired with default thermal parameters, plus the ambient
            // conditions that CheckInputParameters required to be non-null.
            var derater2Use = DeraterFactoryHelper.GetDerater2Use(
                DeraterFactoryProvider,
                new MotorProductDataWithThermalParameter(motorProductData, default), default,
                input.PortfolioSelectionSettings.AmbientConditions);

            // Looked up per motor series and handed to the calculator together with the current
            // map.
            var motorSeriesAllowsCalc = this.DbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId);

            // Runs the actual dimensioning, using an empty time-curve builder and encoder safety
            // checks built from the primary order number and the safety settings; every later step
            // reads from this result.
            var result = new MotorResultsCalculator(
                 new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater2Use, input.AxisDataForMotors),
                 motorSeriesAllowsCalc,
                 speedUtilizationCalculator,
                 currentMap,
                 null, new TimeCurveBuilderEmpty(),
                 new MotorEncoderSafetyChecks(DbAdapterForMotor,
                                              input.MotorConfigResultsProvider?.MotorPrimaryOrderNumber,
                                              input.PortfolioSelectionSettings.SafetySettings.SafetyActualValueSensing,
                                              input.PortfolioSelectionSettings.SafetySettings.SafetyIntegrityLevel),
                 null).CalculateMotorResults(calculateMotorInput);

            cancelToken.ThrowIfCancellationRequested();

            //13 set output data

            MotorCurrentsForLoadsWithCourse Currents = new MotorCurrentsForLoadsWithCourse(default, default, new List<double>());

            // Without currents from the calculation, Currents keeps the fallback built just above
            // with default values and an empty list, so the merge below still has an object to
            // read.
            if (null != result.Currents)
                Currents = result.Currents;

            // Electrical Brake
            var ElectricalPowerGeneratoringCheckResult = ValidationResult.Ok;
            // Both electrical braking check results are fixed at Ok and the braking current is
            // null; only the ramp-related values come from the calculation's braking ramp check.
            var MainBrakingRampCheckResult = ValidationResult.Ok;

            double? currentForElectricalBraking = null;

            var electricalBrakingChecksResult = new ElectricalBrakingChecksResult(
                                ElectricalPowerGeneratoringCheckResult,
                                MainBrakingRampCheckResult,
                                currentForElectricalBraking,
                                null,
                                result.BrakingRampCheckResult.OkMotorMaxMechanicalTorqueElectricalBraking,
                                result.BrakingRampCheckResult.OkMotorMaxMechanicalSpeedElectricalBraking,
                                result.BrakingRampCheckResult.OkMotorMaxElectricalTorqueAtSpeed,
                                result.BrakingRampCheckResult.MotorMaxElectricalTorqueUtilization,
                                result.BrakingRampCheckResult.MotorBrakingLoadPoint);

            //MechanicalBrake
            if (configurationConsequences?.BrakeId == string.Empty ||
                (configurationConsequences?.BrakeId?.Length > 0 &&
                requiredMechanicalBrakeData != null))
            {
                // Reached when the brake id is an empty string, or when it is non-empty and brake
                // data was found; a null brake id, null consequences, or a non-empty id with null
                // brake data all leave the flag false.
                hasSafeStateRequest = true;
            }

            // A missing BrakeRequired value is replaced by the enum's default before it is
            // compared with Yes.
            var brakeRequest = input.Specifications.BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

            // Without a load cycle the check receives an Undefined mechanical model and null load
            // points and distance; only its MechanicalBrakeCheckStatus is kept in the final
            // result.
            var brakeCheckResult = MechanicalBrakeChecks.GetMechanicalBrakeDimensioningData(
                result.LoadsOnMotor?.LoadCycleAtStage?.MechanicalModelData ??
                new MechanicalModelData(ModelType.Undefined),
                null,
                motorProductData.OperationalData.RatedTorque,
                motorProductData.OperationalData.StallTorque,
                result.MotorInertia,
                requiredMechanicalBrakeData?.CatalogData,
                result.LoadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues?.LoadPoints4MaxValues,
                result.LoadsOnMotor?.LoadCycleAtStage?.Distance,
                hasSafeStateRequest,
                isMechanicalSystemAvailable: input.LoadDataProvider.IsMechanicalSystemAvailableForMechanicalBrake,
                brakeRequest);

            // Merges the load currents with the electrical braking current into one list and also
            // keeps the braking current separately.
            var motorCurrentsForLoads = new MotorCurrentsForLoads(MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(Currents.CurrentsForLoads.CurrentsForLoad, Currents.CurrentsForLoads.CurrentForElectricalBraking), Currents.CurrentsForLoads.CurrentForElectricalBraking);

            cancelToken.ThrowIfCancellationRequested();

            // Falls back to 0.0 when the calculation produced no loads on the motor; the default
            // VPM is computed from this value.
            var maxWorkSpeed = result.LoadsOnMotor?.GetMaxWorkSpeed() ?? 0.0;

            var defaultVPM = SimpleChecks.CalculateDefaultVPM(motorProductData.OperationalData, maxWorkSpeed, input.ConverterDataProvider);

            // The second argument is the configuration result from the external configuration
            // stage, not the calculation result, and the inertia is read through .Value.
            validMotorResult = new ValidateMotorResult(
                result.DimensioningStatus,
                results,
                motorCurrentsForLoads,
                    result.SumOfInternalInertia.Value,
                result.RequiredOutputFrequency, electricalBrakingChecksResult, brakeCheckResult.MechanicalBrakeCheckStatus, defaultVPM);

            return validMotorResult;
        }

        #region private functions

        /// <summary>
        /// Returns an empty list when no converter series is selected or no product data is given;
        /// otherwise asks the system-constraint adapter for combinations of the motor's series with
        /// that converter series.
        /// </summary>
        private List<MotorFreqConvCombinationData> GetMotorFreqConvCombinations(MotorProductData motorProductData, int? selectedFcSeriesId)
        {
            if (!selectedFcSeriesId.HasValue || motorProductData == null)
                return new List<MotorFreqConvCombinationData>(0);

            return DbAdapterForSysConstr.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                motorProductData.BasicData.SeriesId, selectedFcSeriesId.Value);
        }

        /// <summary>
        /// Error result for when no voltage entry names a converter series: every sub-status is
        /// Irrelevant, the last three status values are Unknown, Irrelevant and Error, and all
        /// other result fields stay default.
        /// </summary>
        private ValidateMotorResult ReturnWithAssumedFreConvSeriousIdNotAvailableValidationError()
        {
            return new ValidateMotorResult(
            new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusMains(
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusConstraints(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusLoadMotor(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusPortfolioSettings(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusDimensioningSpecs(
                    ValidationResult.Irrelevant
                ),
                        ValidationResult.Unknown,
                        ValidationResult.Irrelevant,
                        ValidationResult.Error
                    ),
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        /// <summary>
        /// Error result for when no voltage entry has a DC-link voltage: only the third mains value
        /// is Error, the other sub-statuses use their parameterless constructors, and the last
        /// three values are Unknown, Irrelevant and Unknown.
        /// </summary>
        private static ValidateMotorResult ReturnWithDCLinkVoltageDataNotAvailableValidationError()
        {
            return new ValidateMotorResult(
            new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(),
                new MotorDimensioningStatusMains(
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Error
                ),
                new MotorDimensioningStatusConstraints(),
                new MotorDimensioningStatusLoadMotor(),
                new MotorDimensioningStatusPortfolioSettings(),
                new MotorDimensioningStatusDimensioningSpecs(),
                        ValidationResult.Unknown,
                        ValidationResult.Irrelevant,
                        ValidationResult.Unknown
                    ),
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        /// <summary>
        /// Shared by two failures, missing voltage data and a failed product lookup: the
        /// sub-statuses are default-constructed and the last three values are Error, Error and
        /// Unknown.
        /// </summary>
        private static ValidateMotorResult ReturnWithProductNotInDBValidationError()
        {
            return new ValidateMotorResult(
            new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(),
                new MotorDimensioningStatusMains(),
                new MotorDimensioningStatusConstraints(),
                new MotorDimensioningStatusLoadMotor(),
                new MotorDimensioningStatusPortfolioSettings(),
                new MotorDimensioningStatusDimensioningSpecs(),
                        ValidationResult.Error,
                        ValidationResult.Error,
                        ValidationResult.Unknown
                    ),
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        /// <summary>
        /// Error result for product data without operational data; it has the same shape as the
        /// converter-series error, but the last three values are Unknown, Error and Unknown.
        /// </summary>
        private static ValidateMotorResult ReturnWithOperationalDataNotAvailable()
        {
            return new ValidateMotorResult(
            new MotorDimensioningStatus(
                new MotorOrGearboxDimensioningStatusEnvironment(
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusMains(
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant,
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusConstraints(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusLoadMotor(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusPortfolioSettings(
                    ValidationResult.Irrelevant
                ),
                new MotorDimensioningStatusDimensioningSpecs(
                    ValidationResult.Irrelevant
                ),
                        ValidationResult.Unknown,
                        ValidationResult.Error,
                        ValidationResult.Unknown
                    ),
                default,
                default,
                default,
                default,
                default,
                default,
                default);
        }

        /// <summary>
        /// Returns false, which makes Execute return its all-default result, when the data id or
        /// its base type is missing or the specifications are null; missing ambient conditions
        /// instead throw an ArgumentException with the parameter name as its message.
        /// </summary>
        private static bool CheckInputParameters(ValidateMotorInput input)
        {
            if (input.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true) return false;

            // Runs between the two checks that return false, so the base-type order number is
            // compared with the configured primary order number even when the specifications are
            // missing.
            CommonFunctions.ThrowOnBaseTypeAndArticleMismatch(input.DataId.GetBaseTypeOrderNumber(), input.MotorConfigResultsProvider.MotorPrimaryOrderNumber);
            if (null == input.Specifications) return false;
            if (null == input.PortfolioSelectionSettings.AmbientConditions) throw new ArgumentException(nameof(input));

            return true;
        }
        #endregion
    }
}
