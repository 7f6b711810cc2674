/*
 * Builds the display rows for a motor's sizing details: electrical currents, the terminal voltage
 * check, coolant temperature, overload, the static torque limit, and the integrated motor and
 * converter ratings. Each numeric result is turned into a value string and a unit string through
 * IUnitGlobalization, an icon is picked by ImageProvider from a ValidationResult, and tooltips are
 * translated through ISizerGlobalization. The static methods take the pending and error flags and
 * the globalization services as arguments. The instance methods use the ones stored by the
 * constructor. When either stored service is null, the instance methods return an empty list or
 * null instead of throwing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.Common.Models
{
    /// <summary>
    /// Helper class for methods of the DetailsFactory
    /// </summary>
    public class DetailsFactoryHelper
    {
        /// <summary>
        /// Supplies translated tooltip text and the culture for ImageProvider; the instance methods
        /// produce no rows while it is null.
        /// </summary>
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IUnitGlobalization _unitGlobalization;
        /// <summary>
        /// Copied into every row an instance method creates. Together with _errorOccurred, it also
        /// switches the integrated motor and converter lists to placeholder rows.
        /// </summary>
        private readonly bool _isPending;
        private readonly bool _errorOccurred;

        // maximum displayable overload utilization value
        private const int UtilizationOverloadShowValueLimit = 120;

        /// <summary>
        /// Constructor
        /// </summary>
        public DetailsFactoryHelper(
            ISizerGlobalization sizerGlobalization,
            IUnitGlobalization unitGlobalization,
            bool isPending,
            bool errorOccurred
            )
        {
            // The constructor accepts null services without checking them; each instance method
            // tests them before use.
            _sizerGlobalization = sizerGlobalization;
            _unitGlobalization = unitGlobalization;
            _isPending = isPending;
            _errorOccurred = errorOccurred;
        }


        /// <summary>
        /// Creates the electrical data (effective current, maximum current, maximum regenerative current, stall current).
        /// </summary>
        public static IEnumerable<DetailModel> GetElectricalData(MotorCurrentsForLoads motorCurrentsForLoads, bool isPending, bool errorOccurred)
        {
            // All four outputs start as empty values, so the rows still exist, with no number,
            // while the result is pending, failed or missing.
            var outputEffectiveCurrent = new NumericOutputValue();
            var outputMaxCurrent = new NumericOutputValue();
            var outputMaxRegenerativeCurrent = new NumericOutputValue();
            var outputStallCurrent = new NumericOutputValue();

            // Values are filled in only once a finished, error-free result is present.
            if (!isPending && !errorOccurred && motorCurrentsForLoads != null)
            {
                var currents = motorCurrentsForLoads.CurrentsForLoad;
                // CurrentsForLoad may be null, in which case the null-conditional hands a null
                // value to NumericOutputValue instead of throwing.
                outputEffectiveCurrent = new NumericOutputValue(currents?.EffectiveCurrentForLoad, UnitGroupId.Current);
                // The absolute maximum current is read from the outer object rather than from
                // CurrentsForLoad, so it is filled even when the per-load currents are null.
                outputMaxCurrent = new NumericOutputValue(motorCurrentsForLoads.AbsoluteMaxCurrent, UnitGroupId.Current);
                outputMaxRegenerativeCurrent = new NumericOutputValue(currents?.MaxRegenerativeCurrent, UnitGroupId.Current);

                // The stall current stays an empty output unless the per-load data carries a value
                // for it.
                if (currents != null && currents.MotorStallCurrent.HasValue)
                {
                    outputStallCurrent = new NumericOutputValue(currents?.MotorStallCurrent, UnitGroupId.Current);
                }
            }

            // The effective, maximum and regenerative current rows are always returned in this
            // order, whatever the state.
            var electricalData = new ObservableCollection<DetailModel>
            {
                new DetailModel("ID_EffectiveCurrent", outputEffectiveCurrent, isPending),
                new DetailModel("ID_MaximumCurrent", outputMaxCurrent, isPending),
                new DetailModel("ID_MaximumRegenerativeCurrent", outputMaxRegenerativeCurrent, isPending)
            };

            // Whether the stall current row appears depends only on the data, not on the pending
            // or error flags. For example, with isPending true and a stall current of 5, the row
            // is added but shows the empty output.
            if (motorCurrentsForLoads != null)
            {
                var loadData = motorCurrentsForLoads.CurrentsForLoad;
                if (loadData?.MotorStallCurrent != null)
                {
                    electricalData.Add(new DetailModel("ID_MotorStallCurrent", outputStallCurrent, isPending));
                }
            }

            // The ObservableCollection is returned through the IEnumerable type, so callers that
            // bind to it still see collection change notifications.
            return electricalData;
        }

        /// <summary>
        /// Builds a tuple with values for terminal voltage checks with overall result image.
        /// </summary>
        public static (ImageSource icon, ValidationResult overallTerminalVoltage, string outputTerminal, string outputLimitTerminalVoltage, string outputLimitTerminalVoltageUnit)
            SetTerminalVoltageValidationResult(
            ValidationResult okVoltageMin,
            ValidationResult okVoltageMax,
            ValidationResult okThermalUtilization,
            double? thermalUtilizationDouble,
            string thermalUtilization,
            string thermalUtilizationLimit,
            string thermalUtilizationUnit,
            ISizerGlobalization globalization,
            IUnitGlobalization unitGlobalization)
        {
            // The overall terminal voltage state combines only the minimum and maximum voltage
            // results. The thermal utilization result does not feed into it; it only chooses the
            // icon.
            var overallTerminalVoltage = SumStateCalculator.GetSumState(new List<ValidationResult> { okVoltageMin, okVoltageMax });
            var icon = new ImageProvider(globalization).GetDimensioningIcon4Result(okThermalUtilization);

            // The preformatted strings passed in are the fallback, used as they are when no
            // numeric utilization is given.
            var outputTerminal = thermalUtilization;
            var outputLimitTerminalVoltage = thermalUtilizationLimit;
            var outputLimitTerminalVoltageUnit = thermalUtilizationUnit;

            // With a numeric utilization present, the value and the limit are formatted again from
            // numbers instead, and the fallback strings are replaced.
            if (thermalUtilizationDouble != null)
            {
                // The fixed limit of 100 is converted in the same call as the actual value, so
                // both strings share one percent unit; the three returned strings replace the
                // value, limit and unit.
                var handledBase = new SZDouble(100);
                (outputTerminal, outputLimitTerminalVoltage, outputLimitTerminalVoltageUnit) = unitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(thermalUtilizationDouble.Value), handledBase, UnitGroupId.Percent);
            }

            return (icon, overallTerminalVoltage, outputTerminal, outputLimitTerminalVoltage, outputLimitTerminalVoltageUnit);
        }




        /// <summary>
        /// Adds the coolant temperature to the collection of suitability details if cooling has been set to FLS.
        /// </summary>
        public static void AddCoolantTemperature(
            bool showDetails,
            bool isPending,
            bool showCoolantTemperature,
            ObservableCollection<SuitabilityDetailModel> suitabilityDetailModel,
            CoolingMethod? coolingMethod,
            SZDouble? coolantTempRated,
            AmbientConditionsMotor conditions,
            ISizerGlobalization globalization,
            IUnitGlobalization unitGlobalization)
        {
            // A row is added only for water cooling. Any other cooling method, or null, leaves the
            // collection unchanged.
            if (coolingMethod == CoolingMethod.WaterCooling)
            {
                var imageGood = string.Empty; // The format is seen as no result. Otherwise identifier is needed
                // The icon is always taken for the Warning result, whatever the temperature works
                // out to.
                var image = new ImageProvider(globalization).GetDimensioningIcon4Result(ValidationResult.Warning);
                var coolantTemperatureProvider = new CoolantTemperatureProvider(true, conditions, coolantTempRated);
                // The temperature comes from the provider, built from the ambient conditions and
                // the rated coolant temperature, and is converted to the best temperature unit.
                var (textCoolant, unit) = unitGlobalization.ConvertValueToOptimalUnit(new SZDouble(coolantTemperatureProvider.GetCoolantTemperature()), UnitGroupId.Temperature);
                // The row is visible when details are shown generally or when the coolant
                // temperature is requested on its own.
                suitabilityDetailModel.Add(new SuitabilityDetailModel("ID_CoolantTemperature", textCoolant, imageGood, unit, image, isPending, showDetails || showCoolantTemperature));
            }
        }


        /// <summary>
        /// Gets the suitability detail models for an overload. This includes the utilization, the time until overload and the cycles until overload.
        /// </summary>
        /// <param name="overloadStatus">The status</param>
        /// <param name="overloadDetails">The details</param>
        public IList<SuitabilityDetailModel> GetOverloadModels(ValidationResult overloadStatus, DimensioningResultsOverload overloadDetails)
        {
            // Every early return below hands back this empty list, so callers never receive null
            // from this method.
            var models = new List<SuitabilityDetailModel>();


            if (overloadDetails == null)
            {
                return models;
            }

            // Without both globalization services, no rows can be formatted, so the empty list is
            // returned instead of throwing.
            if (_unitGlobalization == null || _sizerGlobalization == null)
            {
                return models;
            }

            // Irrelevant (not checked) and Info (Warning) mean no overload check applies, so no
            // utilization row is shown at all.
            if (overloadStatus == ValidationResult.Irrelevant || overloadStatus == ValidationResult.Warning)
            {
                return models;
            }

            // Every remaining status, including Error, gets the utilization row first.
            models.Add(GetModelForOverloadUtilizationData(
                "Sizer_ID_OverloadUtilization_Firmware",
                overloadDetails.OverloadUtilization,
                overloadDetails.OverloadUtilizationErrorLimit,
                overloadStatus));

            // The per-cycle accumulation, cycles until overload and time until overload rows are
            // added only when the overload check failed.
            if (overloadStatus == ValidationResult.Error)
            {
                // The accumulation row is formatted as a percentage and has no limit string and no
                // icon.
                if (overloadDetails.AccumulationPerCycle != null)
                {
                    var accumulationPerCycle = new SZDouble(overloadDetails.AccumulationPerCycle.Value);
                    var (valueString, unitString) = _unitGlobalization.ConvertValueToOptimalUnit(accumulationPerCycle, UnitGroupId.Percent);
                    models.Add(new SuitabilityDetailModel(
                        "Sizer_ID_OverloadPerAddLoadCycle",
                        valueString,
                        string.Empty,
                        unitString,
                        null,
                        _isPending,
                        true));
                }

                if (overloadDetails.CyclesUntilOverload != null)
                {
                    // The cycle count is formatted with ToString rather than through unit
                    // globalization, so this row carries no unit.
                    var cycleString = overloadDetails.CyclesUntilOverload.ToString();

                    // The "≥ " prefix marks the count as a lower bound. The same flag prefixes the
                    // time row below.
                    if (overloadDetails.ShowCyclesAndTimeWithGreaterThen)
                    {
                        cycleString = "≥ " + cycleString;
                    }

                    var cyclesToolTip = _sizerGlobalization.GetTranslatedText("Sizer_ID_ToolTip_LoadCyclesUntilOverload_Motor", true);
                    models.Add(new SuitabilityDetailModel(
                        "Sizer_ID_LoadCyclesUntilOverload",
                        cycleString,
                        string.Empty,
                        string.Empty,
                        null,
                        cyclesToolTip,
                        _isPending,
                        true));
                }

                // A missing time is treated as 0, so in the Error case the time row is always
                // added, showing 0 in whatever time unit the conversion picks.
                var timeUntilOverload = new SZDouble(overloadDetails.TimeUntilOverload ?? 0);
                var (valueString2, unitString2) = _unitGlobalization.ConvertValueToOptimalUnit(timeUntilOverload, UnitGroupId.Time);

                if (overloadDetails.ShowCyclesAndTimeWithGreaterThen)
                {
                    valueString2 = "≥ " + valueString2;
                }

                models.Add(new SuitabilityDetailModel(
                    "Sizer_ID_TimeUntilOverload",
                    valueString2,
                    string.Empty,
                    unitString2,
                    null,
                    _isPending,
                    true));
            }

            // In the Error case the list holds two to four rows, in this order: utilization,
            // accumulation, cycles, time.
            return models;
        }


        /// <summary>
        /// Creates the suitability detail model for the overload utilization, including its formatting.
        /// </summary>
        /// <param name="textId">The text ID for the label</param>
        /// <param name="actual">The actual percentage</param>
        /// <param name="limit">The maximum percentage</param>
        /// <param name="validationResult">The result of the limit check</param>
        internal SuitabilityDetailModel GetModelForOverloadUtilizationData(string textId, double actual, double limit, ValidationResult validationResult)
        {
            // This method returns null here; GetOverloadModels checks the same condition first, so
            // it never adds a null row.
            if (_unitGlobalization == null || _sizerGlobalization == null)
            {
                return null;
            }

            // A zero value is converted together with the limit only to obtain the limit string
            // and the shared unit; the converted zero is discarded.
            var (_, handledBase, unit) = _unitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), new SZDouble(limit), UnitGroupId.Percent);
            var limitAsString = handledBase;
            var unitString = unit;

            string actualString;

            // if the actual value is greater than or equal to the limit value for the display (120),
            // set it to the limit, so that the limit appears in the details.
            if (actual >= UtilizationOverloadShowValueLimit)
            {
                // The raw actual value is compared before any unit conversion. An actual of 135
                // shows "≥ 120", while 119.5 is converted normally against the limit.
                actualString = $"≥ {UtilizationOverloadShowValueLimit}";
            }
            else
            {
                (actualString, _, _) = _unitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(actual), new SZDouble(limit), UnitGroupId.Percent);
            }

            // This tooltip text is fixed for every utilization row, whatever textId the caller
            // passes.
            var overloadToolTip = _sizerGlobalization.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware_Tooltip", true);

            var imageProvider = new ImageProvider(_sizerGlobalization);
            // The icon reflects the validation result passed in, not a comparison of actual
            // against limit made here.
            var image = imageProvider.GetDimensioningIcon4Result(validationResult);

            // The utilization row is always visible, unlike the torque and coolant rows, which
            // depend on the details flag.
            return new SuitabilityDetailModel(
                textId,
                actualString,
                limitAsString,
                unitString,
                image,
                overloadToolTip,
                _isPending,
                true);
        }



        

        /// <summary>
        /// Gets the detail model for the maximum permissible static torque at low speed
        /// </summary>
        /// <param name="thermalStaticTorqueDerated">The derated thermal static torque value</param>
        /// <param name="statusThermalStaticTorque">The result of the torque check</param>
        /// <param name="maxStaticLoadTorqueAtLowSpeed">The static load torque value</param>
        /// <param name="dimByEffTorque">Whether the effective torque was used for the check</param>
        /// <param name="showDetails">Whether the details are shown for the index</param>
        public SuitabilityDetailModel GetDetailThermalStaticTorque(double? thermalStaticTorqueDerated, ValidationResult? statusThermalStaticTorque, double? maxStaticLoadTorqueAtLowSpeed, bool? dimByEffTorque, bool showDetails)
        {
            // Null is returned when the status, the effective-torque flag or the derated torque is
            // missing. The load torque may be missing; that case is handled below.
            if (!statusThermalStaticTorque.HasValue || !dimByEffTorque.HasValue || !thermalStaticTorqueDerated.HasValue)
            {
                return null;
            }

            var image = new ImageProvider(_sizerGlobalization).GetDimensioningIcon4Result(statusThermalStaticTorque.Value);
            string outputMaxLoad;
            string output;
            string unit;
            // The load torque and the derated limit are converted together, so both strings share
            // one torque unit: outputMaxLoad holds the actual load and output holds the limit.
            if (maxStaticLoadTorqueAtLowSpeed.HasValue)
            {
                (outputMaxLoad, output, unit) = _unitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(maxStaticLoadTorqueAtLowSpeed.Value), new SZDouble(thermalStaticTorqueDerated.Value), UnitGroupId.Torque);
            }
            else
            {
                // Without a load torque, only the limit is converted, and the actual column stays
                // null.
                outputMaxLoad = null;
                (output, unit) = _unitGlobalization.ConvertValueToOptimalUnit(new SZDouble(thermalStaticTorqueDerated.Value), UnitGroupId.Torque);
            }

            // When the check used the effective torque, the row shows only the limit, with a
            // tooltip and no icon. Otherwise it shows the actual load, the limit and the result
            // icon.
            if (dimByEffTorque.Value)
            {
                return new SuitabilityDetailModel(
                    "ID_ThermalStaticTorque",
                    null,
                    output,
                    unit,
                    null,
                    _sizerGlobalization.GetTranslatedText("Sizer_ID_Tooltip_ThermalStaticTorque", true),
                    _isPending,
                    showDetails || statusThermalStaticTorque == ValidationResult.Error);
            }

            // In both branches, the row is visible when details are requested or when the torque
            // check failed.
            return new SuitabilityDetailModel(
                "ID_ThermalStaticTorque",
                outputMaxLoad,
                output,
                unit,
                image,
                _isPending,
                showDetails || statusThermalStaticTorque == ValidationResult.Error);
        }

        #region Motor results

        /// <summary>
        /// Creates a collection of suitability detail models for the integrated combination data.
        /// </summary>
        /// <param name="motorData">The motor data with maximum and rated values.</param>
        public IList<SuitabilityDetailModel> GetIntegratedMotorDataModels(IntegratedMotorData motorData)
        {
            var models = new List<SuitabilityDetailModel>();

            if (motorData == null)
            {
                return models;
            }

            if (_unitGlobalization == null || _sizerGlobalization == null)
            {
                return models;
            }

            // While pending or after an error, four placeholder rows are returned. Each has an
            // empty value and "ID_NotAvailable" in the unit slot, and is hidden, keeping the same
            // labels and order as the normal rows.
            if (_isPending || _errorOccurred)
            {
                models.Add(new SuitabilityDetailModel("ID_RatedPower", string.Empty, null, "ID_NotAvailable", null, _isPending, false));
                models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxTorque", string.Empty, null, "ID_NotAvailable", null, _isPending, false));
                models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxSpeed", string.Empty, null, "ID_NotAvailable", null, _isPending, false));
                models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxCurrent", string.Empty, null, "ID_NotAvailable", null, _isPending, false));

                return models;
            }

            // GetValueOrDefault means a missing rating is formatted from its type's default value
            // rather than the row being skipped.
            var inputRated = _unitGlobalization.ConvertValueToOptimalUnit(motorData.RatedPower.GetValueOrDefault(), UnitGroupId.Power);
            models.Add(new SuitabilityDetailModel("ID_RatedPower", inputRated.value, null, inputRated.unit, null, _isPending, false));

            // Rated and maximum values are converted separately and joined as "rated / max", for
            // example "12 / 30", under the unit label returned for the rated value.
            var (inputRatedTorque, unitRatedTorque) = _unitGlobalization.ConvertValueToOptimalUnit(motorData.RatedTorque.GetValueOrDefault(), UnitGroupId.Torque);
            var inputMaxTorque = _unitGlobalization.ConvertValueToOptimalUnit(motorData.MaxTorque.GetValueOrDefault(), UnitGroupId.Torque).value;
            models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxTorque", inputRatedTorque + " / " + inputMaxTorque, null, unitRatedTorque, null, _isPending, false));

            var (inputRatedSpeed, unitRatedSpeed) = _unitGlobalization.ConvertValueToOptimalUnit(motorData.RatedSpeed.GetValueOrDefault(), UnitGroupId.Speed);
            var inputMaxSpeed = _unitGlobalization.ConvertValueToOptimalUnit(motorData.MaxSpeed.GetValueOrDefault(), UnitGroupId.Speed).value;
            models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxSpeed", inputRatedSpeed + " / " + inputMaxSpeed, null, unitRatedSpeed, null, _isPending, false));

            var (inputRatedCurrent, unitCurrent) = _unitGlobalization.ConvertValueToOptimalUnit(motorData.RatedCurrent.GetValueOrDefault(), UnitGroupId.Current);
            var inputMaxCurrent = _unitGlobalization.ConvertValueToOptimalUnit(motorData.MaxCurrent.GetValueOrDefault(), UnitGroupId.Current).value;
            models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxCurrent", inputRatedCurrent + " / " + inputMaxCurrent, null, unitCurrent, null, _isPending, false));

            return models;
        }


        /// <summary>
        /// Creates a collection of suitability detail models for the integrated converter data.
        /// </summary>
        /// <param name="converterData">The converter data with maximum and rated values.</param>
        public IList<SuitabilityDetailModel> GetIntegratedConverterDataModels(IntegratedConverterData converterData)
        {
            // As with the motor data, the result is never null; the early returns give an empty
            // list.
            var models = new List<SuitabilityDetailModel>();

            if (converterData == null)
            {
                return models;
            }

            if (_unitGlobalization == null || _sizerGlobalization == null)
            {
                return models;
            }

            if (_isPending || _errorOccurred)
            {
                // These are placeholders for the same two rows built below, with empty values and
                // "ID_NotAvailable" in the unit slot.
                models.Add(new SuitabilityDetailModel("ID_RatedPower", string.Empty, null, "ID_NotAvailable", null, _isPending, false));
                models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxCurrent", string.Empty, null, "ID_NotAvailable", null, _isPending, false));
                return models;
            }

            // The converter values are passed straight to the conversion, with no default
            // substitution as in the motor method.
            var inputRated = _unitGlobalization.ConvertValueToOptimalUnit(converterData.RatedPower, UnitGroupId.Power);
            models.Add(new SuitabilityDetailModel("ID_RatedPower", inputRated.value, null, inputRated.unit, null, _isPending, false));

            var (inputRatedCurrent, unitCurrent) = _unitGlobalization.ConvertValueToOptimalUnit(converterData.RatedCurrent, UnitGroupId.Current);
            var inputMaxCurrent = _unitGlobalization.ConvertValueToOptimalUnit(converterData.MaxCurrent, UnitGroupId.Current).value;
            // The rated and maximum currents are joined as "rated / max" under the rated value's
            // unit label, matching the motor current row.
            models.Add(new SuitabilityDetailModel("Sizer_ID_RatedMaxCurrent", inputRatedCurrent + " / " + inputMaxCurrent, null, unitCurrent, null, _isPending, false));

            return models;
        }

        #endregion
    }
}
