/*
 * Works out the sizing details of a motor module for one order number. GetMotorModuleDetails
 * checks the input and loads product data. If a config input is available, it asks the
 * configurator for option-derived limits. It then derives motor data and frequencies, builds the
 * dimensioning data and wraps it with base type data. GetMotorModuleDimensioningData gathers the
 * allowed pulse frequencies, pulse frequency limits, low output frequency and IGBT derating data,
 * power stack data and the power course, then hands them to MotorModuleComplexChecks. Dimensioning
 * must run before GetBaseTypeData, because the base type current check reads the adjusted data and
 * thermal utilization it produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons.Attribute;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Common.Checks;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.DomainServices.MotorModule.Checks;
using Shared.Motor.ApplicationServices.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.MotorModule.CommonCalculations
{
    [Implements(typeof(IMotorModuleCalculationHelper))]
    public class MotorModuleCalculationHelper : IMotorModuleCalculationHelper
    {
        private readonly IDBAdapterForMotorModules _dbAdapterForMoMo;
        private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;
        private readonly IConfigurator _configurator;

        /// <summary>
        /// ctor
        /// </summary>
        public MotorModuleCalculationHelper(IDBAdapterForMotorModules dBAdapterForMotorModules, IDBAdapterForSysConstr dbAdapterForSysConstr, IConfigurator configurator)
        {
            // Injected dependencies are stored as given and never reassigned. Only _configurator
            // is called with a null-conditional; both adapters are called directly whenever a
            // lookup is reached.
            _dbAdapterForMoMo = dBAdapterForMotorModules;
            _dbAdapterForSysConstr = dbAdapterForSysConstr;
            _configurator = configurator;
        }

        /// <inheritdoc/>
        public GetMotorModuleDetailsResult GetMotorModuleDetails(MotorModuleCalculationsInput input, CancellationToken cancelToken)
        {
            // Any missing required input ends the call at once with an empty default result,
            // before any database or configurator work.
            if (!CheckInputParameters(input))
            {
                return new GetMotorModuleDetailsResult();
            }

            MotorModuleProductData productData = null;
            // The product lookup is keyed by order number and the module's control unit
            // generation. If it fails, hasProductData is false and the fallback branch below is
            // taken.
            bool hasProductData = input.MotorModuleData?.TryGetProductData(input.OrderNumber, input.MotorModuleData.GetControlUnitGeneration(), out productData) ?? false;

            // The successor check runs before the product data test, so the successor flag is
            // reported even for an order number with no product data.
            bool hasSuccessorProduct = SuccessorProductHelper.HasSuccessorProduct(_dbAdapterForSysConstr, input.OrderNumber);

            if (!hasProductData)
            {
                // Order number and series here come only from whatever productData holds after a
                // failed lookup, so they may be null. The trailing flags mark the product as not
                // available in the database and set both preferred-order-number flags to true.
                return new GetMotorModuleDetailsResult(productData?.GeneralData?.OrderNumber,
                    new MotorModuleBaseTypeData(productData?.GeneralData?.Series,
                        productData?.GeneralData?.OrderNumber,
                        false),
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    hasSuccessorProduct,
                    false,
                    true,
                    true);
            }

            // True when the motor data needs no overload current. The value is passed into the
            // isServo parameter of GetBaseTypeData, where it selects the servo maximum pulse
            // frequency and the servo mode of the current check.
            bool checkMinOrEqualSpeed = !input.MotorData4ConverterDimensioning.IsOverloadCurrentNeeded();

            ConverterConfigurationConsequences configConsequences = null;
            // Without a ConfigInputBuilder, configConsequences stays null. Every option-derived
            // limit passed downstream (max/min pulse frequency, output frequency limit, VPM) is
            // then null or false.
            ConfigInput configInput = input.ConfigInputBuilder?.CreateConfigInput();

            if (configInput != null)
            {
                // If no configurator was injected, the status is null and that null is handed to
                // the extraction step.
                IConfigurationStatus configurationStatus =
                    _configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);

                // Cancellation is checked right after the configurator call and before its status
                // is interpreted.
                cancelToken.ThrowIfCancellationRequested();
                configConsequences = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configurationStatus);
            }

            (CalculatedMotorData motorData, Frequencies minAndRequiredFrequencies) = CommonConverterCalculations.GetCalculatedInputData(
                productData,
                input.PortfolioSelectionSettings,
                input.ConverterSettings,
                input.MotorData4ConverterDimensioning,
                input.MotorModuleData,
                cancelToken);

            // ApplyExtendedChecks is passed as the considerOptions flag of the complex checks.
            CompleteDimensioningData dimensioningData = GetMotorModuleDimensioningData(
                input,
                productData,
                configConsequences,
                input.ApplyExtendedChecks,
                motorData,
                minAndRequiredFrequencies);

            // Details computed here are never for an assigned double motor module, so
            // isAssignedDMM is fixed to false and the connected device id is forwarded.
            MotorModuleBaseTypeData baseDetails = GetBaseTypeData(motorData.MotorCurrents, checkMinOrEqualSpeed, productData, dimensioningData, isAssignedDMM: false, input.ConnectedDeviceId);

            // Each flag comes from comparing the listed order numbers with their order ignored.
            var isPreferredGantryOrderNumber = OrderNumberHelper.CompareOrderNumbersIgnoreOrder(input.GantryConverterOrderNumbers);
            var isPreferredMainSubOrderNumber = OrderNumberHelper.CompareOrderNumbersIgnoreOrder(input.MainSubConverterOrderNumbers);

            // Reaching this point means product data was found, so the database-availability flag
            // is always true on this path.
            return new GetMotorModuleDetailsResult(productData.GeneralData.OrderNumber,
                baseDetails,
                dimensioningData.AdjustedData,
                dimensioningData.ConverterCurrentsData,
                dimensioningData.AmbientConditionLimits,
                dimensioningData.Frequencies,
                dimensioningData.ConverterPulseFrequencyData,
                dimensioningData.MaxMotorSpeedData,
                dimensioningData.DimensioningResultsOverload,
                hasSuccessorProduct,
                productAvailableInDatabase: true,
                isPreferredGantryOrderNumber,
                isPreferredMainSubOrderNumber);
        }

        /// <summary>
        /// A null input yields false through the null-conditional. ConverterSettings and
        /// ConfigInputBuilder are not required, and the code below reads them with null checks.
        /// </summary>
        private static bool CheckInputParameters(MotorModuleCalculationsInput input)
        {
            return input?.OrderNumber != null
                   && input.MotorModuleData != null
                   && input.MotorData4ConverterDimensioning != null
                   && input.PortfolioSelectionSettings != null;
        }

        #region Private Methods

        /// <inheritdoc />
        public MotorModuleBaseTypeData GetBaseTypeData(MotorCurrentsForConverterDimensioning motorCurrents, bool isServo, MotorModuleProductData productData, CompleteDimensioningData dimensioningData, bool isAssignedDMM, string assignedDeviceId)
        {
            // Missing product or dimensioning data gives null rather than partial base data.
            if (productData == null || dimensioningData == null)
            {
                return null;
            }

            // The current check needs dimensioningData.DimensioningResults to be set, because its
            // thermal utilization is read here.
            ICurrentCheckForMotor motorCurrentCheckResult = CurrentChecks.CheckAgainstMotorCurrent(
                isServo, 
                motorCurrents,
                dimensioningData.AdjustedData, 
                productData.ElectricalData, 
                dimensioningData.DimensioningResults.ThermalUtilization);

            // Servo mode reports the servo-specific maximum pulse frequency; every other mode
            // reports the general one.
            SZDouble configuratorVectorControlled = isServo ?
                productData.GeneralData.MaxPulseFrequencyServo
                : productData.GeneralData.MaxPulseFrequency;

            string series = productData.GeneralData.Series;
            int seriesId = productData.GeneralData.SeriesId;
            string seriesDescription = productData.GeneralData.SeriesDescription;
            string orderNumber = productData.GeneralData.OrderNumber;
            TypeOfConstruction? typeOfConstruction = productData.GeneralData.TypeOfConstruction;
            LoadType? loadType = productData.GeneralData.LoadType;
            string framesize = productData.GeneralData.FrameSize;
            CoolingMethod coolingMethod = productData.GeneralData.CoolingMethod;
            SZDouble ratedCurrent = productData.ElectricalData.RatedCurrent;
            SZDouble ratedPower = productData.ElectricalData.RatedPower;
            SZDouble maxCurrent = productData.ElectricalData.MaxCurrent;
            SZDouble maxPulseFrequency = configuratorVectorControlled;
            // A missing DC link capacity is reported as 0 instead of null.
            SZDouble dcLinkCapacity = productData.ElectricalData.DcLinkCapacity ?? new SZDouble(0);

            // Most values are copied straight from the product's general and electrical data. The
            // status, results and derating factors come from the dimensioning step, and the module
            // width comes from the product dimensions.
            return new MotorModuleBaseTypeData(series,
                seriesId,
                seriesDescription,
                orderNumber,
                typeOfConstruction,
                loadType,
                framesize,
                coolingMethod,
                ratedCurrent,
                ratedPower,
                maxCurrent,
                maxPulseFrequency,
                dcLinkCapacity,
                motorCurrentCheckResult,
                productAvailableInDatabase: true,
                dimensioningData.DimensioningStatus,
                dimensioningData.DimensioningResults,
                dimensioningData.DeratingFactors,
                productData.GeneralData.ProductDimensions.Width,
                productData.GeneralData.IsDoubleMotorModule,
                isAssignedDMM,
                assignedDeviceId,
                seriesNameShort: productData.GeneralData.SeriesNameShort);
        }

        /// <inheritdoc />
        public CompleteDimensioningData GetMotorModuleDimensioningData(
            MotorModuleCalculationsInput input,
            MotorModuleProductData productData,
            ConverterConfigurationConsequences configConsequence,
            bool considerOptions,
            CalculatedMotorData motorData,
            Frequencies frequencies)
        {
            // The list is materialised once because it is enumerated several times: Any, Min, the
            // filter below, and later Contains and Select. productData must be non-null here,
            // because GeneralData is dereferenced inside the lookup.
            int[] availablePulseFrequencies = GetAvailablePulseFrequencies(
                productData,
                input?.ConverterSettings?.SelectedControlMode,
                frequencies?.MinimumPermissiblePulseFrequency ?? 0).ToArray();

            // Lowest frequency offered for the control mode, or 0 when none is offered. For
            // example, {2, 4, 8} gives 2.
            int minSupportedPulseFrequencyByControlMode = availablePulseFrequencies.Any() ? availablePulseFrequencies.Min() : 0;

            // The stricter of the permissible and required minimums, with a missing value counted
            // as 0. For example, permissible 2 and required 4 give 4.
            double minLimit = Math.Max(frequencies?.MinimumPermissiblePulseFrequency ?? 0, frequencies?.MinimumRequiredPulseFrequency ?? 0);

            // The filter is lazy over the array and re-runs each time it is enumerated downstream.
            // With minLimit 4 and {2, 4, 8}, it yields {4, 8}.
            IEnumerable<int> availablePulseFrequenciesGreaterThanMinimumPermissiblePulseFrequency =
                availablePulseFrequencies.Where(x => x >= minLimit);

            // The property pattern is false when input or ConverterSettings is null, or when the
            // mode is anything other than Servo.
            bool isServo = input is { ConverterSettings.SelectedControlMode: ControlMode.Servo };
            MotorTechnology? motorTechnology = input?.MotorData4ConverterDimensioning.GetMotorTechnology();

            // The factory setting follows the same servo/general choice as the base data. It falls
            // back to the shared default when productData or the chosen value is null.
            SZDouble pulseFrequencyFactorySetting = (isServo ? productData?.GeneralData.MaxPulseFrequencyServo : productData?.GeneralData.MaxPulseFrequency)
                                                      ?? CommonConverterCalculations.DefaultPulseFrequencyFactorySetting;

            // Option limits from the configurator are passed through; they are null when no
            // configuration was evaluated.
            ConverterPulseFrequencyData converterPulseFrequencyData = GetRelevantPulseFrequencyData(input, productData, pulseFrequencyFactorySetting,
                configConsequence?.MaxPulseFrequency, configConsequence?.MinPulseFrequency, frequencies,
                availablePulseFrequenciesGreaterThanMinimumPermissiblePulseFrequency,
                minSupportedPulseFrequencyByControlMode);

            // Returns null unless low output frequency or IGBT derating is requested (see
            // GetLowOutputFrequencyAndIgbtData).
            LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData = GetLowOutputFrequencyAndIgbtData(
                input?.DimensioningSpecifications, productData, input?.MotorData4ConverterDimensioning, motorData?.CalculatedVoltages);

            PowerStackData powerStackData = null;

            // Power stack data is fetched only when the motor technology, portfolio settings and
            // series id are all known. Otherwise the complex checks receive null. The supply
            // voltage's Value is read directly, so it must be set at this point.
            if (motorTechnology is not null &&
                input?.PortfolioSelectionSettings is not null)
            {
                int? seriesId = productData?.GeneralData.SeriesId;
                if (seriesId is not null)
                {
                    powerStackData = _dbAdapterForMoMo.GetPowerStackData(
                        productData.GeneralData.OrderNumber,
                        productData.GeneralData.ShortOptions,
                        productData.GeneralData.SeriesId,
                        motorTechnology.Value,
                        input.PortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage.Value);
                }
            }

            // An empty power course is used when motor data, calculated voltages or general
            // product data are missing.
            PowerCourse powerCourse = new ();

            if (input?.MotorData4ConverterDimensioning != null &&
                motorData?.CalculatedVoltages != null &&
                productData?.GeneralData != null)
            {
                double? loadCycleDeltaT = input.MotorData4ConverterDimensioning.GetLoadCycleDeltaT();

                // This curve calculation runs with CancellationToken.None, so it cannot be
                // cancelled by the caller's token.
                MotorPowerDataForConverter motorPowerDataForConverter = input.MotorData4ConverterDimensioning.GetPowerCurve(
                    motorData.CalculatedVoltages.TerminalVoltage,
                    productData.GeneralData.SeriesId,
                    motorData.CalculatedVoltages.DcLinkVoltage,
                    CancellationToken.None);

                // The motor power points are copied into a read-only list. A null curve or null
                // power data gives a null list together with the load-cycle delta T.
                powerCourse = new PowerCourse(motorPowerDataForConverter?.PowerOnMotor?.ToList().AsReadOnly(), loadCycleDeltaT);
            }

            // The last argument is true only for asynchronous motors. An unknown technology counts
            // as not asynchronous.
            var complexChecksCalculator = new MotorModuleComplexChecks(
                productData,
                powerStackData,
                motorData?.MotorCurrents,
                input?.SimpleLoadCurrents,
                powerCourse,
                considerOptions,
                input?.PortfolioSelectionSettings,
                converterPulseFrequencyData,
                frequencies,
                configConsequence?.MaxOutputFrequencyLimit,
                configConsequence?.SelectedVpm ?? false,
                motorData.MotorMaxSpeed,
                input?.ConverterSettings?.SelectedPulseFrequency,
                input?.DimensioningSpecifications,
                lowOutputFrequencyAndIgbtData,
                motorTechnology == MotorTechnology.Asynchronous);

            // All converter checks and the assembled dimensioning data come from this one call.
            CompleteDimensioningData result = complexChecksCalculator.CalculateConverterData();

            return result;
        }

        /// <inheritdoc />
        public bool CheckMotorReactorNecessityWarning(int? outputReactorOrFilterType, bool isGroupDrive)
        {
            // The warning applies only to group drives; single drives never get it.
            if (!isGroupDrive)
            {
                return false;
            }

            // Reactor or filter types 1, 2 and 6 suppress the warning. For a group drive, type 3
            // or null returns true and type 2 returns false.
            bool result = outputReactorOrFilterType is 1 or 2 or 6;
            return !result;
        }

        private ConverterPulseFrequencyData GetRelevantPulseFrequencyData(
            MotorModuleCalculationsInput input,
            MotorModuleProductData productData,
            SZDouble pulseFrequencyFactorySetting,
            SZDouble? maxPulseFrequencyFromOptions, SZDouble? minPulseFrequencyFromOptions,
            Frequencies frequencies,
            IEnumerable<int> availablePulseFrequencies,
            int minSupportedPulseFrequencyByControlMode)
        {
            // The CPU pulse frequency limit is optional and is null when no limit source is given.
            SZDouble? cpuPulseFrequencyLimit = input.CpuPulseFrequencyLimitForConverter?.GetPulseFrequencyLimit();

            PulseFrequencyRequirements pulseFrequencyLimits = CommonConverterCalculations.GetMinMaxLimitForPulseFrequency(
                availablePulseFrequencies,
                cpuPulseFrequencyLimit,
                maxPulseFrequencyFromOptions,
                minPulseFrequencyFromOptions,
                minSupportedPulseFrequencyByControlMode);

            // When ConverterSettings is null, 0 is passed as the selected pulse frequency.
            // frequencies must be non-null here, since both of its minimums are read without a
            // null check.
            SZDouble pulseFrequency = CommonConverterCalculations.GetRatedPulseFrequency(
                input.ConverterSettings == null ? 0 : input.ConverterSettings.SelectedPulseFrequency,
                (SZDouble?)frequencies.MinimumRequiredPulseFrequency,
                frequencies.MinimumPermissiblePulseFrequency,
                pulseFrequencyFactorySetting,
                pulseFrequencyLimits);

            // The catalog row is looked up for the rated pulse frequency just chosen, with the
            // same order number, options, series and control mode.
            PulseFrequencyCatalogData pulseFrequencyWithMaximumOutputFrequency =
                _dbAdapterForMoMo.GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(
                    productData.GeneralData.OrderNumber,
                    productData.GeneralData.ShortOptions,
                    pulseFrequency,
                    productData.GeneralData.SeriesId,
                    input.ConverterSettings?.SelectedControlMode);

            // Selectable values always start with 0. A null entry, marked AUTO, is added only when
            // the factory setting is among the filtered frequencies, and then each filtered
            // frequency follows. For example, factory 4 and {4, 8} give [0, null, 4, 8], while
            // factory 2 gives [0, 4, 8].
            List<int?> possiblePulseFrequencyList = new List<int?> { 0 };

            // The factory setting is cast to int, so any fractional part is dropped before the
            // membership test.
            if (availablePulseFrequencies.Contains((int)pulseFrequencyFactorySetting.Value))
            {
                possiblePulseFrequencyList.Add(null); // AUTO
            }

            possiblePulseFrequencyList.AddRange(availablePulseFrequencies.Select(x => (int?)x));

            return new ConverterPulseFrequencyData(pulseFrequencyWithMaximumOutputFrequency, pulseFrequencyLimits, possiblePulseFrequencyList);
        }

        private IEnumerable<int> GetAvailablePulseFrequencies(MotorModuleProductData productData, ControlMode? controlMode, double? minimumPermissiblePulseFrequency)
        {
            // The product is looked up by order number, short options and series. Both the control
            // mode and the minimum permissible frequency are forwarded to the database query.
            IEnumerable<int> availablePulseFrequencies =
                _dbAdapterForMoMo.GetPossiblePulseFrequenciesByControlMode(
                    productData.GeneralData.OrderNumber,
                    productData.GeneralData.ShortOptions,
                    productData.GeneralData.SeriesId,
                    controlMode,
                    minimumPermissiblePulseFrequency);

            return availablePulseFrequencies;
        }

        private LowOutputFrequencyAndIgbtData GetLowOutputFrequencyAndIgbtData(
            DimensioningSpecifications dimSpecs,
            MotorModuleProductData productData,
            IMotorData4ConverterDimensioning motorData,
            CalculatedVoltages motorVoltages)
        {
            // Nothing is computed when voltages or specifications are missing, or when neither the
            // not-load-cycle nor the load-cycle low-frequency flag is set.
            if (motorVoltages == null || (dimSpecs == null ||
                                          (!dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle &&
                                           !dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle)))
            {
                return null;
            }

            (double Frequency, double Power)? overloadPoint =
                dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                    ? motorData.GetFrequencyAtOverloadPoint(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0)
                    : null;

            // The overload point above, these base load points and the additional overload points
            // below are computed only for the not-load-cycle case. Otherwise they are null, an
            // empty list and an empty list.
            IList<(double Frequency, double Power)> baseLoadPoints =
                dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                    ? motorData.GetFrequencyAtAdditionalBaseLoadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0)
                    : new List<(double Frequency, double Power)>();

            IList<(double Frequency, double Power)> additionalOverloadPoints =
                dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                    ? motorData.GetFrequencyAtAdditionalOverloadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0)
                    : new List<(double Frequency, double Power)>();

            // Derating data depends on a separate ConsiderLowOutputFrequency flag, not on the two
            // flags tested above. An unknown IGBT type is looked up as 0.
            IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyDeratingData =
                dimSpecs.ConsiderLowOutputFrequency
                    ? _dbAdapterForMoMo.GetLowOutputFrequencyDeratingByIgbtType(productData?.GeneralData.IgbtType ?? 0)
                    : new List<LowOutputFrequencyDeratingData>();

            // IGBT derating curves are loaded only for the load-cycle case and are null otherwise.
            IgbtDeratingCurves iigbtDeratingCurves =
                dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle
                    ? _dbAdapterForMoMo.GetIgbtDeratingCurvesByType(productData?.GeneralData.IgbtType ?? 0)
                    : null;

            return new LowOutputFrequencyAndIgbtData
            {
                OverloadPoint = overloadPoint,
                BaseLoadPoints = baseLoadPoints,
                AdditionalOverloadPoints = additionalOverloadPoints,
                LowOutputFrequencyDeratingData = lowOutputFrequencyDeratingData,
                IgbtDeratingCurves = iigbtDeratingCurves,
            };
        }

        #endregion
    }
}
