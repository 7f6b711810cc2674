/*
 * Static helpers that turn converter product data, calculated motor voltages and motor data into
 * the inputs for frequency-converter and motor-module dimensioning. For each converter, motor
 * voltages are calculated first. Motor currents, motor dimensioning data and the maximum required
 * output frequency are then fetched through IMotorData4ConverterDimensioning, with repeated
 * voltage results optionally served from a cache. Pulse frequency handling runs as a chain: the
 * possible frequencies are filtered by the motor's lower limits, GetMinMaxLimitForPulseFrequency
 * bounds them by option and CPU limits, and GetRatedPulseFrequency resolves them to one value.
 * Braking-resistor data combine the selected resistor or a custom marker, catalog chopper ratings
 * and efficiency-adjusted motor power curves. The class holds no mutable state of its own; any
 * shared state lives in arguments, such as the optional cache dictionary.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.Significance;


namespace Shared.Converter.DomainServices.Common
{
    public static class CommonConverterCalculations
    {
        /// <summary>
        /// Factory pulse frequency of 4000.0, in the Hz unit GetRatedPulseFrequency documents; the
        /// methods below receive the factory setting as an argument instead of reading this
        /// property.
        /// </summary>
        public static SZDouble DefaultPulseFrequencyFactorySetting { get; } = new SZDouble(4000.0);


        /// <summary>
        /// Returns whether a motor is connected to the respective converter or not
        /// so that motor data can be available.
        /// </summary>
        /// <param name="motorDataForFreqConvDimensioning"></param>
        /// <returns>True when a motor is connected an motor data are available</returns>
        public static bool IsMotorConnected(MotorDataForFreqConvDimensioning? motorDataForFreqConvDimensioning)
        {
            // All four conditions must hold, so a null argument, a motor flagged as not connected,
            // a motor missing from the database or a missing series id each give false.
            if (motorDataForFreqConvDimensioning != null &&
                motorDataForFreqConvDimensioning.MotorConnected &&
                motorDataForFreqConvDimensioning.MotorAvailableInDatabase &&
                motorDataForFreqConvDimensioning.SeriesId != null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Builds one MotorDataForDimensioning per converter, keyed by DataIdBaseType;
        /// Dictionary.Add throws if two converters in the list share that key. Converters whose
        /// calculated voltages and series id match reuse the currents and motor data fetched for
        /// the first of them, while the maximum required output frequency is fetched again for
        /// every converter. An empty list returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, MotorDataForDimensioning> DetermineRequiredMotorDataForAllFreqConvs(
            List<FreqConvProductData> freqConvProductDatas,
            SZDouble permanentlyDivergentSupplyVoltage,
            IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
            double lineVoltageWithSTF,
            CancellationToken cancelationToken)
        {
            // Создаем словарь для результатов: ключ - DataIdBaseType, значение - MotorDataForDimensioning
            var result = new Dictionary<string, MotorDataForDimensioning>();

            // Кэш для напряжений, токов и данных двигателя
            var voltageCache = new Dictionary<(CalculatedVoltages CalculatedVoltages, int seriesId), MotorCurrentsForConverterDimensioning>();
            // Both caches live only for this call, so nothing is shared between calls; the key
            // pairs the voltages with the series id because every motor query below takes the
            // series id as input.
            var motorDataCache = new Dictionary<(CalculatedVoltages CalculatedVoltages, int seriesId), MotorDataForFreqConvDimensioning>();

            foreach (var freqConv in freqConvProductDatas)
            {
                // Вычисляем напряжения
                var calculatedVoltages = MotorVoltageCalculator.GetCalculatedMotorVoltages(
                    permanentlyDivergentSupplyVoltage,
                    freqConv.ElectricalData.ReferenceVoltage,
                    freqConv.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
                    freqConv.ElectricalData.DCLinkVoltage,
                    lineVoltageWithSTF,
                    new ConverterSeriesInfo(freqConv.GeneralData.SeriesId, freqConv.GeneralData.Series));

                // Получаем токи двигателя с кэшированием
                if (!voltageCache.ContainsKey((calculatedVoltages, freqConv.GeneralData.SeriesId)))
                {
                    // The currents query uses the terminal and DC link voltages, both read from
                    // the voltages that form part of the cache key.
                    var motorCurrentsForFreqConvDimensioning = motorData4ConverterDimensioning.GetMotorCurrentsForTerminalVoltage(
                        calculatedVoltages.TerminalVoltage,
                        freqConv.GeneralData.SeriesId,
                        calculatedVoltages.DcLinkVoltage,
                        cancelationToken);
                    voltageCache.Add((calculatedVoltages, freqConv.GeneralData.SeriesId), motorCurrentsForFreqConvDimensioning);
                }

                // Получаем данные двигателя с кэшированием
                if (!motorDataCache.ContainsKey((calculatedVoltages, freqConv.GeneralData.SeriesId)))
                {
                    // Unlike the currents query, this one needs only the terminal voltage and the
                    // series id.
                    var motorData = motorData4ConverterDimensioning.GetMotorDataForConverterDimensioning(
                        calculatedVoltages.TerminalVoltage,
                        freqConv.GeneralData.SeriesId,
                        cancelationToken);
                    motorDataCache.Add((calculatedVoltages, freqConv.GeneralData.SeriesId), motorData);
                }

                // Вычисляем необходимую выходную частоту
                var maximumRequiredOutputFrequency = motorData4ConverterDimensioning.GetMaximumRequiredOutputFrequency(
                    calculatedVoltages.TerminalVoltage,
                    freqConv.GeneralData.SeriesId);

                // Добавляем результат в словарь
                result.Add(freqConv.DataId.DataIdBaseType,
                    new MotorDataForDimensioning(
                        voltageCache[(calculatedVoltages, freqConv.GeneralData.SeriesId)],
                        motorDataCache[(calculatedVoltages, freqConv.GeneralData.SeriesId)],
                        maximumRequiredOutputFrequency));
            }

            return result;
        }

        /// <summary>
        /// The cache key holds the calculated voltages with the converter series, so a shared cache
        /// returns the stored result only for the same series. New results are added only when a
        /// cache was passed in.
        /// </summary>
        public static MotorDataForDimensioning DetermineRequiredMotorData(
           IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
           FreqConvProductData freqConvProductData,
           SZDouble permanentlyDivergentSupplyVoltage,
           double lineVoltageWithSTF,
           CancellationToken cancelationToken,
           Dictionary<CalculatedVoltages, MotorDataForDimensioning>? cache = null) // Incoming cache
        {
            //Calculate voltages (function can be called with the same input data)
            var calculatedVoltages = MotorVoltageCalculator.GetCalculatedMotorVoltages(
                permanentlyDivergentSupplyVoltage,
                freqConvProductData.ElectricalData.ReferenceVoltage,
                freqConvProductData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
                freqConvProductData.ElectricalData.DCLinkVoltage,
                lineVoltageWithSTF,
                new ConverterSeriesInfo(freqConvProductData.GeneralData.SeriesId, freqConvProductData.GeneralData.Series));

            // Check the cache — maybe there is already a suitable result
            if (cache != null && cache.ContainsKey(calculatedVoltages))
            {
                // If present — fast return from cache
                // Voltage- and dclink-based result may be reused regardless of converter order numbers
                return cache[calculatedVoltages];
            }

            // First: get the motor currents on the terminal voltage
            var motorCurrentsForFreqConvDimensioning = motorData4ConverterDimensioning.GetMotorCurrentsForTerminalVoltage(
                calculatedVoltages.TerminalVoltage,
                freqConvProductData.GeneralData.SeriesId,
                calculatedVoltages.DcLinkVoltage,
                cancelationToken);

            // Second: get other required motor data for converter dimensioning
            var motorDataForFreqConvDimensioning = motorData4ConverterDimensioning.GetMotorDataForConverterDimensioning(
                calculatedVoltages.TerminalVoltage,
                freqConvProductData.GeneralData.SeriesId,
                cancelationToken);

            // The maximum required output frequency depends only on terminal voltage and series
            // id; together with the currents and motor data it forms the result that may be
            // cached.
            var maximumRequiredOutputFrequency = motorData4ConverterDimensioning
                .GetMaximumRequiredOutputFrequency(calculatedVoltages.TerminalVoltage, freqConvProductData.GeneralData.SeriesId);

            // Result of calculation
            var motorDataForDimensioning = new MotorDataForDimensioning(
                motorCurrentsForFreqConvDimensioning,
                motorDataForFreqConvDimensioning,
                maximumRequiredOutputFrequency);

            // Stored only when a cache was supplied; the key check above means this method adds a
            // key at most once per cache, and later calls with an equal key return this instance.
            cache?.Add(calculatedVoltages, motorDataForDimensioning);

            return motorDataForDimensioning;
        }

        /// <summary>
        /// Calculate the pulse frequency from the required output pulse frequency and the pulse frequency limits.
        /// Default value is the factory setting.
        /// </summary>
        /// <param name="requiredOutputPulseFrequency">
        ///  The required output pulse frequency. Can be nullable.
        /// A value other than 0 is returned as it is; for 0 the maximum of the limits is taken.
        /// </param>
        /// <param name="minimumRequiredPulseFrequency">
        ///  Can be nullable
        /// Pulse frequency required for the maximum required output frequency.
        /// </param>
        /// <param name="minimumPermissiblePulseFrequency">
        ///  Can be nullable
        /// Minimum pulse frequency permissible for the motor.
        /// </param>
        /// <param name="pulseFrequencyFactorySetting">
        ///  Factory setting for the pulse frequency
        /// </param>
        /// <param name="frequencyRequirements"></param>
        /// <returns>The pulse frequency in Hz. Without a required output pulse frequency, the factory setting is returned.</returns>
        public static SZDouble GetRatedPulseFrequency(
            double? requiredOutputPulseFrequency,
            SZDouble? minimumRequiredPulseFrequency,
            double? minimumPermissiblePulseFrequency,
            SZDouble pulseFrequencyFactorySetting,
            PulseFrequencyRequirements frequencyRequirements)
        {
            // Null means no requirement was given, so the factory setting is returned without
            // looking at any limit.
            if (requiredOutputPulseFrequency == null)
            {
                return pulseFrequencyFactorySetting;
            }

            // Any non-zero request is taken as it is, even when it lies outside the limits; e.g.
            // 8000 returns 8000.
            if (requiredOutputPulseFrequency != 0.0)
            {
                return new SZDouble(requiredOutputPulseFrequency.Value);
            }

            // Reached only for 0, so minimum is 0 and stands in for every missing limit in the
            // list below.
            var minimum = new SZDouble(requiredOutputPulseFrequency.Value);

            // The largest entry becomes the result; e.g. permissible 2000, required 4000 and
            // requirement minimum 2000 give 4000.
            var maximum = new List<SZDouble>
                {
                    minimum,
                    minimumPermissiblePulseFrequency != null
                        ? new SZDouble(minimumPermissiblePulseFrequency.Value)
                        : minimum,
                    minimumRequiredPulseFrequency != null
                        ? minimumRequiredPulseFrequency.Value
                        : minimum,
                    frequencyRequirements.MinPulseFrequency ?? minimum,
                };

            // choose maximum pulse frequency
            var result = maximum.Max();
            // When every limit is missing or 0, the maximum is 0 and the factory setting is
            // returned instead.
            if (Compare.Double.IsEqual(result, 0))
            {
                result = pulseFrequencyFactorySetting;
            }
            return result;
        }

        /// <summary>
        /// Reads the possible pulse frequencies for the converter and control mode and drops those
        /// below the motor's lower limits. It then builds the min/max requirements from the allowed
        /// values, resolves the rated pulse frequency and reads the catalog data for it. It also
        /// assembles the list of selectable values from the allowed frequencies.
        /// </summary>
        public static ConverterPulseFrequencyData GetRelevantPulseFrequencyData(
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            FreqConvProductData freqConvProductData,
            double? requiredOutputPulseFrequency,
            RelevantPulseFrequencyLimits relevantPulseFrequencyLimits,
            ControlMode? controlMode)
        {
            // Both arguments are dereferenced below, so a null stops the call with an
            // InvalidOperationException that carries no message.
            if (freqConvProductData == null || relevantPulseFrequencyLimits == null)
            {
                throw new System.InvalidOperationException();
            }

            // The lower limit is the larger of the motor's permissible and required pulse
            // frequencies, with missing values taken as 0; e.g. 2000 and 4000 give 4000, and two
            // nulls give 0, which keeps every frequency.
            var minLimit = Math.Max(relevantPulseFrequencyLimits.MinimumPermissiblePulseFrequency ?? 0,
                relevantPulseFrequencyLimits.MinimumRequiredPulseFrequency?.Value ?? 0);
            var pulseFrequencies = dbAdapterForFreqConv.GetPossiblePulseFrequenciesByControlMode(
                freqConvProductData.GeneralData.OrderNumber,
                freqConvProductData.GeneralData.ShortOptions,
                freqConvProductData.GeneralData.SeriesId,
                controlMode,
                0).ToArray();

            // Minimum available pulse frequency
            int minAvailablePulseFrequency = pulseFrequencies.Any() ? pulseFrequencies.Min() : 0;

            // Pulse frequencies not below the minimum limit
            int[] allowedPulseFrequencies = pulseFrequencies
                .Where(x => x >= minLimit)
                .ToArray();

            // Requirements are built from the filtered values only, while
            // minAvailablePulseFrequency comes from the unfiltered list (0 when it is empty) and
            // is used only as the fallback minimum option.
            var frequencyRequirements = GetMinMaxLimitForPulseFrequency(allowedPulseFrequencies,
                relevantPulseFrequencyLimits.MaxPulseFrequencyFromCpu,
                relevantPulseFrequencyLimits.MaxPulseFrequencyConfigEngine,
                relevantPulseFrequencyLimits.MinPulseFrequencyConfigEngine,
                minAvailablePulseFrequency);

            // The rated frequency uses the factory setting from the product data; a null request
            // returns that setting, and 0 returns the largest of the limits.
            var pulseFrequency = GetRatedPulseFrequency(requiredOutputPulseFrequency,
                relevantPulseFrequencyLimits.MinimumRequiredPulseFrequency,
                relevantPulseFrequencyLimits.MinimumPermissiblePulseFrequency,
                freqConvProductData.GeneralData.PulseFrequencyFactorySetting,
                frequencyRequirements);

            // Catalog data are read for the pulse frequency resolved just above, so this call has
            // to follow GetRatedPulseFrequency.
            var pulseFrequencyCatalogData = dbAdapterForFreqConv
                .GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(
                    freqConvProductData.GeneralData.OrderNumber,
                    freqConvProductData.GeneralData.ShortOptions,
                    pulseFrequency,
                    freqConvProductData.GeneralData.SeriesId,
                    controlMode);

            // The selectable list always begins with 0.
            var availablePulseFrequencies = new List<int?> { 0 };

            // The factory setting is truncated to int before the lookup, so 4000.0 matches 4000;
            // null is added only when that value passed the minimum-limit filter.
            if (allowedPulseFrequencies.Contains((int)freqConvProductData.GeneralData
                    .PulseFrequencyFactorySetting
                    .Value))
            {
                availablePulseFrequencies.Add(null);
            }

            // The allowed values follow in database order, so a value equal to the factory setting
            // appears both as null and as its number.
            availablePulseFrequencies.AddRange(allowedPulseFrequencies
                .Select(x => (int?)x));

            return new ConverterPulseFrequencyData(pulseFrequencyCatalogData,
                frequencyRequirements, availablePulseFrequencies);
        }

        /// <summary>
        /// Gathers what braking-resistor dimensioning needs: the selected catalog resistor or a
        /// custom marker, chopper ratings from the product's electrical data, efficiency-adjusted
        /// motor power curves, peak braking power and load-cycle timing. It also derives a
        /// validation type that names which of these the checks use.
        /// </summary>
        public static FreqConvBrakingResistorDimensioningData GetFreqConvBrakingResistorDimensioningData(
            ConverterConfigurationConsequences? freqConvConfigurationConsequences,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
            double motorTerminalVoltage,
            FreqConvProductData freqConvProductData,
            bool considerOptions,
            CancellationToken cancelToken)
        {
            // Braking chopper cycle, rated power, maximum power are always parts of Electrical Data
            var brakingResistorId = freqConvConfigurationConsequences?.BrakingResistorId;

            // The match ignores case, so Custom and CUSTOM count too; a null id gives false.
            var isBrakingResistorCustomValue = brakingResistorId?.ToLower() == "custom";
            BrakingResistorData? brakingResistor = null;

            if (!isBrakingResistorCustomValue)
            {
                // A custom id is never looked up, and a null adapter leaves brakingResistor null.
                brakingResistor = dbAdapterForFreqConv?.GetBrakingResistorDataByID(brakingResistorId);
            }

            BrakingChopperData? brakingChopperDataInCatalog = null;

            // Chopper data exist only when all three catalog values are present; any missing value
            // leaves brakingChopperDataInCatalog null.
            if (freqConvProductData.ElectricalData.BrakingChopperCycleTime.HasValue &&
                freqConvProductData.ElectricalData.BrakingPowerMax.HasValue &&
                freqConvProductData.ElectricalData.BrakingPowerRated.HasValue)
            {
                brakingChopperDataInCatalog = new BrakingChopperData
                {
                    BrakingChopperCycleTime = (SZDouble)freqConvProductData.ElectricalData.BrakingChopperCycleTime,
                    BrakingPowerMax = (SZDouble)freqConvProductData.ElectricalData.BrakingPowerMax,
                    BrakingPowerRated = (SZDouble)freqConvProductData.ElectricalData.BrakingPowerRated
                };
            }


            // Check user selected brakingResistor order number
            var isBrakingResistorDataFromCatalogOrCustom = ((considerOptions && brakingResistor != null)
                                                           || isBrakingResistorCustomValue)
                ? true
                : false;

            // Valid means either no resistor selected (an empty id) or a non-empty id found in the
            // catalog; a custom id, an unknown id or null consequences are not valid.
            var isBrakingResistorValid = freqConvConfigurationConsequences?.BrakingResistorId == String.Empty
                                               || (freqConvConfigurationConsequences?.BrakingResistorId?.Length > 0 && brakingResistor != null)
                                               ? true
                                               : false;

            // Valid resistors select BrakingResistor; otherwise a custom id with catalog chopper
            // data selects BrakingChopper, and every other case stays None.
            var brakingResistorValidationType = BrakingResistorValidationType.None;

            if (isBrakingResistorValid)
            {
                brakingResistorValidationType = BrakingResistorValidationType.BrakingResistor;
            }
            else if (isBrakingResistorCustomValue && brakingChopperDataInCatalog != null)
            {
                brakingResistorValidationType = BrakingResistorValidationType.BrakingChopper;
            }

            // Power curve at the given terminal voltage and the converter's DC link voltage; a
            // null result leads to empty power lists and a peak power of 0 below.
            var freqConvMotorDataOnMains = motorData4ConverterDimensioning.GetPowerCurve(motorTerminalVoltage,
                freqConvProductData.GeneralData.SeriesId,
                (double)freqConvProductData.ElectricalData.DCLinkVoltage, cancelToken);

            var freqConvEfficiencyValue = freqConvProductData.ElectricalData.Efficiency;
            // Efficiency is in percent, and a missing value counts as 100, which leaves the powers
            // unchanged.
            var actualFreqConvEfficiency = freqConvEfficiencyValue?.Value ?? 100;

            // Calculates the power drawn by motor as per  freqConvEfficiency
            var calcPowerOnMotor =
                CalculateWithFreqConvEfficiency(freqConvMotorDataOnMains?.PowerOnMotor, actualFreqConvEfficiency);
            // Load-point powers are adjusted the same way as the power curve.
            var plPowerOnMotor =
                CalculateWithFreqConvEfficiency(freqConvMotorDataOnMains?.PowerOnMotorLoadPoints, actualFreqConvEfficiency);
            // Peak braking power is always scaled down by the efficiency; e.g. 20000 at 95 percent
            // gives 19000.
            var peakBrakingPower =
                CalculateWithFreqConvEfficiencyForBrake(freqConvMotorDataOnMains?.ElectricalBrakePeakPower ?? 0,
                    actualFreqConvEfficiency);

            // Load-cycle timing becomes 0 when the motor data source yields no value.
            var powerDataForBrakingResistorDimensioning =
                new PowerDataForBrakingResistorDimensioning(plPowerOnMotor,
                    calcPowerOnMotor, motorData4ConverterDimensioning?.GetLoadCycleDeltaT() ?? 0,
                    motorData4ConverterDimensioning?.GetLoadCycleTotalDuration() ?? 0);

            return new FreqConvBrakingResistorDimensioningData(
                brakingResistor, brakingChopperDataInCatalog,
                powerDataForBrakingResistorDimensioning,
                peakBrakingPower, brakingResistorValidationType, isBrakingResistorDataFromCatalogOrCustom, isBrakingResistorCustomValue);
        }

        /// <summary>
        /// Positive values are divided by the efficiency fraction and zero or negative values are
        /// multiplied by it, so positive powers grow and negative ones shrink in magnitude. E.g. at
        /// 98 percent, 10 becomes about 10.204 and -10 becomes -9.8. A null input gives an empty
        /// list.
        /// </summary>
        private static IList<double> CalculateWithFreqConvEfficiency(IList<double>? powerOnMotor, double freqConvEfficiency)
        {
            var result = new List<double>();
            if (powerOnMotor == null)
            {
                return result;
            }

            var adjustedEfficiency = freqConvEfficiency / 100;
            foreach (var power in powerOnMotor)
            {
                // Zero takes the multiply branch, and the Compare.Double helper decides the
                // comparison, so values within its tolerance of 0 count as not positive.
                if (Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(power, 0))
                {
                    result.Add(power * adjustedEfficiency);
                }
                else
                {
                    result.Add(power / adjustedEfficiency);
                }
            }

            return result;
        }

        /// <summary>
        /// Braking power is only multiplied, whatever its sign; at 100 percent it comes back
        /// unchanged.
        /// </summary>
        private static double CalculateWithFreqConvEfficiencyForBrake(double power, double freqConvEfficiency)
        {
            var adjustedEfficiency = freqConvEfficiency / 100;
            var result = power * adjustedEfficiency;
            return result;
        }

        /// <summary>
        ///  Returns the minimum and maximum limits for the pulse frequency.
        /// </summary>
        /// <param name="availablePulseFrequencies"></param>
        /// <param name="maxPulseFrequencyFromCpu"></param>
        /// <param name="maxPulseFrequencyFromOptions"></param>
        /// <param name="minPulseFrequencyFromOptions"></param>
        /// <param name="minSupportedPulseFrequencyByControlMode"></param>
        /// <returns><see cref="PulseFrequencyRequirements"/>></returns>
        public static PulseFrequencyRequirements GetMinMaxLimitForPulseFrequency(
           IEnumerable<int>? availablePulseFrequencies,
           SZDouble? maxPulseFrequencyFromCpu,
           SZDouble? maxPulseFrequencyFromOptions,
           SZDouble? minPulseFrequencyFromOptions,
           int minSupportedPulseFrequencyByControlMode)
        {
            // Without available frequencies, every limit is null and both flags are false.
            if (availablePulseFrequencies == null || !availablePulseFrequencies.Any())
            {
                return new PulseFrequencyRequirements(null, null, null, null, null, null, null, false, false);
            }

            // The starting limits are the smallest and largest available frequencies; option
            // values can only narrow them, and minRestricted records that an option did so.
            double minAvailablePulseFrequency = availablePulseFrequencies.Min();

            var minPulseFrequency = minAvailablePulseFrequency;
            var minRestricted = false;
            var notContinuous = false;

            double maxAvailablePulseFrequency = availablePulseFrequencies.Max();

            var maxPulseFrequency = maxAvailablePulseFrequency;

            if (maxPulseFrequencyFromOptions != null)
            {
                var maxOptionValue = maxPulseFrequencyFromOptions.Value.Value;
                // Option values below 1000 are taken as kHz and scaled, so 8 becomes 8000 while
                // 2500 stays as it is.
                if (maxOptionValue / 1000 < 1)
                {
                    maxOptionValue *= 1000;
                }
                // Only a lower option maximum applies; e.g. available 2000 to 16000 with option 8
                // gives a maximum of 8000 and sets minRestricted.
                if (Compare.Double.IsLower(maxOptionValue, maxPulseFrequency))
                {
                    maxPulseFrequency = maxOptionValue;
                    minRestricted = true;
                }

            }

            if (minPulseFrequencyFromOptions != null)
            {
                var minOptionValue = minPulseFrequencyFromOptions.Value.Value;
                if (minOptionValue / 1000 < 1)
                {
                    minOptionValue *= 1000;
                }
                // A higher option minimum raises the lower bound and also sets minRestricted.
                if (Compare.Double.IsGreater(minOptionValue, minPulseFrequency))
                {
                    minPulseFrequency = minOptionValue;
                    minRestricted = true;
                }
            }

            if (maxPulseFrequencyFromCpu != null)
            {
                // A CPU maximum below the current maximum lowers it and sets notContinuous; CPU
                // values are compared without the kHz scaling applied to options.
                if (Compare.Double.IsLower(maxPulseFrequencyFromCpu.Value, maxPulseFrequency))
                {
                    maxPulseFrequency = maxPulseFrequencyFromCpu.Value.Value;
                    notContinuous = true;
                }

                if (Compare.Double.IsGreater(maxPulseFrequencyFromCpu.Value, minPulseFrequency))
                {
                    minPulseFrequency = maxPulseFrequencyFromCpu.Value.Value;
                    notContinuous = true;
                }

                if (minRestricted)
                {
                    if (Compare.Double.IsLower(maxPulseFrequencyFromCpu.Value, maxAvailablePulseFrequency) ||
                        Compare.Double.IsGreater(maxPulseFrequencyFromCpu.Value, minAvailablePulseFrequency))
                    {
                        notContinuous = true;
                    }
                }
            }

            // This filling-in of missing option bounds runs after the limits are computed, so it
            // changes only the option values returned. A lone maximum gets the control mode's
            // minimum supported frequency, and a lone minimum gets the largest available
            // frequency.
            if (minPulseFrequencyFromOptions == null && maxPulseFrequencyFromOptions != null)
            {
                minPulseFrequencyFromOptions = new SZDouble(minSupportedPulseFrequencyByControlMode);
            }
            if (minPulseFrequencyFromOptions != null && maxPulseFrequencyFromOptions == null)
            {
                maxPulseFrequencyFromOptions = new SZDouble(availablePulseFrequencies.Max());
            }

            // If the narrowing left the minimum above the maximum, min and max come back null and
            // both flags false, while the available range and option values are still reported.
            if (Compare.Double.IsGreaterOrEqual(maxPulseFrequency, minPulseFrequency))
            {
                return new PulseFrequencyRequirements(
                        new SZDouble(minPulseFrequency),
                        new SZDouble(maxPulseFrequency),
                        new SZDouble(minAvailablePulseFrequency),
                        new SZDouble(maxAvailablePulseFrequency),
                        minPulseFrequencyFromOptions,
                        maxPulseFrequencyFromOptions,
                        maxPulseFrequencyFromCpu,
                        minRestricted,
                        notContinuous);
            }
            return new PulseFrequencyRequirements(null,
                    null,
                    new SZDouble(minAvailablePulseFrequency),
                    new SZDouble(maxAvailablePulseFrequency),
                    minPulseFrequencyFromOptions,
                    maxPulseFrequencyFromOptions,
                    maxPulseFrequencyFromCpu,
                    false,
                    false);
        }

        /// <summary>
        /// Получает частоты для преобразователя частоты на основе предоставленных настроек и данных.
        /// </summary>
        public static Frequencies GetFrequencies(
            string orderNumber,
            string shortOptions,
            int seriesId,
            IMotorData4ConverterDimensioning? motorData,
            IConverterData? converterData,
            SZDouble pulseFrequencyFactorySetting,
            CalculatedVoltages? calculatedVoltages,
            CancellationToken cancellationToken)
        {
            // Passing null settings makes GetPulseFrequency return 0 and leaves the control mode
            // to the first supported one.
            return GetFrequencies(orderNumber,
                shortOptions,
                seriesId,
                motorData,
                converterData,
                null,
                pulseFrequencyFactorySetting,
                calculatedVoltages,
                cancellationToken);
        }

        /// <summary>
        /// Derives the motor's frequencies from the calculated voltages and picks a control mode.
        /// It fetches the pulse frequencies possible for that mode, given the motor's permissible
        /// minimum. From these it takes the first pulse frequency that meets the mode's need for
        /// the maximum output frequency.
        /// </summary>
        public static Frequencies GetFrequencies(
            string orderNumber,
            string shortOptions,
            int seriesId,
            IMotorData4ConverterDimensioning? motorData,
            IConverterData? converterData,
            ConverterSettings? settings,
            SZDouble pulseFrequencyFactorySetting,
            CalculatedVoltages? calculatedVoltages,
            CancellationToken cancellationToken)
        {
            double? outputFrequency = null;
            double? frequencyAtOperationPoint = null;
            double? minimumPermissiblePulseFrequency = null;

            // Without calculated voltages, the three motor values stay null, which later makes the
            // necessary and minimum required pulse frequencies null too.
            if (calculatedVoltages != null)
            {
                // A null motorData, or a null motor-data result, leaves the value null.
                minimumPermissiblePulseFrequency =
                    (double?)motorData?.GetMotorDataForConverterDimensioning(
                        calculatedVoltages.TerminalVoltage, seriesId, cancellationToken)?.MinimumPermissiblePulseFrequency;

                frequencyAtOperationPoint =
                    motorData?.GetFrequencyAtOperationPoint(calculatedVoltages.TerminalVoltage, seriesId);

                outputFrequency =
                    motorData?.GetMaximumRequiredOutputFrequency(calculatedVoltages.TerminalVoltage, seriesId);
            }

            // The selected control mode is used when supported, otherwise the first supported one
            var controlMode = settings?.SelectedControlMode;

            var availableControlModes = converterData?.GetSupportedControlModes(orderNumber, shortOptions, seriesId) ?? Enumerable.Empty<ControlMode>();
            if (!controlMode.HasValue || !availableControlModes.Contains(controlMode.Value))
            {
                // The fallback is the lowest enum value among the supported modes; with none
                // supported, FirstOrDefault yields the enum's default value, not null.
                controlMode = availableControlModes.OrderBy(x => x).FirstOrDefault();
            }

            // A null converterData gives null here, which GetMinimumRequiredPulseFrequency treats
            // as no match.
            var availablePulseFrequencies = converterData?.GetPossiblePulseFrequenciesByControlMode(orderNumber, seriesId, minimumPermissiblePulseFrequency, controlMode);

            double? necessaryPulseFrequency =
                GetNecessaryPulseFrequency(outputFrequency, controlMode, motorData.IsSiemensMotor(),
                    motorData.HasMotorEncoder());
            double? minimumRequiredPulseFrequency =
                GetMinimumRequiredPulseFrequency(availablePulseFrequencies, necessaryPulseFrequency);
            // The selected or factory pulse frequency does not depend on the motor calculations
            // above.
            var pulseFrequency = GetPulseFrequency(settings, pulseFrequencyFactorySetting);

            return new Frequencies(
                outputFrequency,
                frequencyAtOperationPoint,
                minimumPermissiblePulseFrequency,
                minimumRequiredPulseFrequency,
                pulseFrequency == null ? null : (double)pulseFrequency);
        }
        /// <summary>
        /// Variant for callers that already hold the motor values. It uses the selected control
        /// mode directly, without checking it against the supported modes. Here
        /// outputFrequencyContinuous takes the argument slot that the other overload fills with the
        /// operating-point frequency.
        /// </summary>
        public static Frequencies GetFrequencies(
            IEnumerable<int>? availablePulseFrequencies,
            ConverterSettings? settings,
            SZDouble pulseFrequencyFactorySetting,
            double? outputFrequency,
            double? minimumPermissiblePulseFrequency,
            double? outputFrequencyContinuous,
            bool isSiemensMotor,
            bool hasMotorEncoder)
        {
            double? necessaryPulseFrequency =
                GetNecessaryPulseFrequency(outputFrequency, settings?.SelectedControlMode, isSiemensMotor, hasMotorEncoder);
            double? minimumRequiredPulseFrequency =
                GetMinimumRequiredPulseFrequency(availablePulseFrequencies, necessaryPulseFrequency);
            var pulseFrequency = GetPulseFrequency(settings, pulseFrequencyFactorySetting);

            return new Frequencies(
                outputFrequency,
                outputFrequencyContinuous,
                minimumPermissiblePulseFrequency,
                minimumRequiredPulseFrequency,
                pulseFrequency == null ? null : (double)pulseFrequency);
        }

        /// <summary>
        /// The motor technology is converted from the enum type <see cref="MotorTechnology"/> into an int
        /// </summary>
        /// <param name="motorTechnology"></param>
        /// <returns></returns>
        public static int? ConvertMotorTechnologyToInt(this MotorTechnology motorTechnology)
        {
            // Synchron maps to 0, Asynchronous to 1 and Reluctance to 2; any other value gives
            // null.
            switch (motorTechnology)
            {
                case MotorTechnology.Synchron:
                    return 0;
                case MotorTechnology.Asynchronous:
                    return 1;
                case MotorTechnology.Reluctance:
                    return 2;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the pulse frequency selected by the user
        /// or the factory setting by default; 0 when there are no settings.
        /// </summary>
        /// <param name="settings">The converter settings</param>
        /// <param name="pulseFrequencyFactorySetting">Factory setting for the pulse frequency</param>
        /// <returns></returns>
        private static int? GetPulseFrequency(ConverterSettings? settings, SZDouble pulseFrequencyFactorySetting)
        {
            // Missing settings give 0, not the factory setting.
            if (settings == null)
            {
                return 0;
            }

            // When no pulse frequency is selected, the factory setting is truncated to int; e.g.
            // 4000.0 gives 4000.
            return settings.SelectedPulseFrequency ?? (int)pulseFrequencyFactorySetting.Value;
        }

        /// <summary>
        /// The minimum pulse frequency needed for the maximum output frequency depends on the
        /// control mode. A null output frequency, a null control mode or a control mode not listed
        /// here (no V/f requirement) gives null.
        /// </summary>
        private static double? GetNecessaryPulseFrequency(
            double? outputFrequency,
            ControlMode? selectedControlMode,
            bool isSiemensMotor,
            bool hasMotorEncoder)
        {
            double? necessaryPulseFrequency = null;
            if (outputFrequency == null || selectedControlMode == null)
            {
                return null;
            }

            // E.g. an output frequency of 100 in V_f gives 500 when both motor flags are true and
            // 600 otherwise, and the three other V/f modes give 1200; every other mode leaves
            // null.
            switch (selectedControlMode.Value)
            {
                case ControlMode.V_f:
                    {
                        necessaryPulseFrequency = (isSiemensMotor && hasMotorEncoder)
                                                ? (outputFrequency * 5)
                                                : (outputFrequency * 6);
                        break;
                    }
                case ControlMode.V_f_linear_Advanced:
                case ControlMode.V_f_parabolic:
                case ControlMode.V_f_programmable:
                    {
                        necessaryPulseFrequency = outputFrequency * 12;
                        break;
                    }
            }

            return necessaryPulseFrequency;
        }

        private static double? GetMinimumRequiredPulseFrequency(
            IEnumerable<int>? availablePulseFrequencies,
            double? necessaryPulseFrequency)
        {
            if (necessaryPulseFrequency == null)
            {
                return null;
            }

            // Picks the first available frequency, in the order supplied, that is at least the
            // necessary one; e.g. necessary 600 with 2000, 4000 gives 2000. A null list gives
            // null.
            var minimumRequiredPulseFrequency = availablePulseFrequencies?
                .FirstOrDefault(pulseFreq => Compare.Double.IsGreaterOrEqual(pulseFreq, (double)necessaryPulseFrequency));
            // FirstOrDefault over int yields 0 when nothing matches, so 0 is read as no suitable
            // frequency and turns into null.
            if (minimumRequiredPulseFrequency == null || minimumRequiredPulseFrequency == 0)
            {
                return null;
            }

            return (double)minimumRequiredPulseFrequency;
        }

        /// <summary>
        /// Entry point for motor modules: it returns (null, null) when product data or portfolio
        /// selection settings are missing, and beyond that check the portfolio settings are not
        /// used.
        /// </summary>
        public static (CalculatedMotorData calculatedMotorData, Frequencies frequencies) GetCalculatedInputData(
            MotorModuleProductData productData,
            MotorModulePortfolioSelectionSettings? portfolioSelectionSettings,
            ConverterSettings? converterSettings,
            IMotorData4ConverterDimensioning motorDataForMotorModuleDimensioning,
            IConverterData converterData,
            CancellationToken cancellationToken)
        {
            if (productData == null || portfolioSelectionSettings == null)
            {
                return (null, null);
            }
            return GetCalculatedInputData(
                productData,
                converterSettings,
                motorDataForMotorModuleDimensioning, converterData, cancellationToken);
        }

        private static (CalculatedMotorData calculatedMotorData, Frequencies frequencies) GetCalculatedInputData(
            MotorModuleProductData productData,
            ConverterSettings? converterSettings,
            IMotorData4ConverterDimensioning motorDataForMotorModuleDimensioning,
            IConverterData converterData,
            CancellationToken cancellationToken)
        {
            // Any missing input returns (null, null) instead of throwing.
            if (productData == null || converterData == null || motorDataForMotorModuleDimensioning == null)
            {
                return (null, null);
            }
            // The voltages come from converterData here rather than from MotorVoltageCalculator,
            // and they feed both the currents query and the maximum speed query.
            var calculatedVoltages = converterData.GetCalculatedVoltages();
            var motorCurrentsForConverterDimensioning = motorDataForMotorModuleDimensioning.GetMotorCurrentsForTerminalVoltage(
                    calculatedVoltages.TerminalVoltage, productData.GeneralData.SeriesId, calculatedVoltages.DcLinkVoltage, cancellationToken);
            var speedControlMode = motorDataForMotorModuleDimensioning.GetSpeedControlMode();
            var motorMaxSpeedDataForConverterDimensioning = motorDataForMotorModuleDimensioning.GetMotorMaxSpeedData(
                calculatedVoltages.TerminalVoltage, productData.GeneralData.SeriesId, cancellationToken);

            var calculatedMotorData = new CalculatedMotorData(calculatedVoltages,
                motorCurrentsForConverterDimensioning,
                speedControlMode,
                motorMaxSpeedDataForConverterDimensioning);

            // isVdcSupported is true only when settings exist and V_f is selected; it is passed on
            // to GetPulseFrequencyFactorySetting.
            var isVdcSupported = converterSettings != null ? converterSettings.SelectedControlMode == ControlMode.V_f : false;
            var pulseFrequencyFactorySetting = converterData.GetPulseFrequencyFactorySetting(isVdcSupported);

            // Calls the full GetFrequencies overload with the same voltages, so the frequencies
            // are based on the same voltages as the motor data above.
            var frequencies = GetFrequencies(
                productData.GeneralData.OrderNumber,
                productData.GeneralData.ShortOptions,
                productData.GeneralData.SeriesId,
                motorDataForMotorModuleDimensioning,
                converterData,
                converterSettings,
                pulseFrequencyFactorySetting,
                calculatedVoltages,
                cancellationToken);

            return (calculatedMotorData, frequencies);
        }
    }
}
