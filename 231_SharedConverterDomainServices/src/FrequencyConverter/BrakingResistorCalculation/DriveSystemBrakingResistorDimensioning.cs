/*
 * Dimensions a braking resistor for a chosen frequency converter and motor power profile, then
 * validates the outcome. It looks up the resistor (unless a custom one is used) and the converter
 * product data through the database adapter. It derates the resistor data using factors from
 * ambient conditions, supply voltage and pulse frequency, then scales motor power and the
 * electrical brake peak by the converter efficiency. The scaled profile goes to
 * BrakingResistorCalculator, regenerative energy is computed separately, and both results pass
 * through the validation checks. The figures and status flags are then copied into the returned
 * result object.
 */
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Shared.Converter.DomainServices.FrequencyConverter.BrakingResistorCalculation
{
    public class DriveSystemBrakingResistorDimensioning : IDriveSystemBrakingResistorDimensioning
    {
        #region variables

        /// <summary>
        /// Source of resistor data, converter product data and IGBT derating curves.
        /// </summary>
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IFreqConvValidationChecks _freqConvValidationChecks;

        #endregion

        #region constructors

        public DriveSystemBrakingResistorDimensioning(IDBAdapterForFreqConv dbAdapterForFreqConv,
            IFreqConvValidationChecks freqConvValidationChecks)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _freqConvValidationChecks = freqConvValidationChecks;
        }

        #endregion
        #region public functions

        /// <summary>
        /// Calculates the results for the braking resistor dimensioning.
        /// </summary>
        /// <param name="brakingResistorId"> Id of the selected braking resistor.</param>
        /// <param name="frequencyConverterId">Id of the frequency converter.</param>
        /// <param name="data4FreqConvDeratingFactors">Ambient conditions and pulse frequency for temperature derating.</param>
        /// <param name="powerOnMotor">The generated power <see cref="PowerDataOnMotor"/> on the motor shaft at each data record in the motor load recording data.</param>
        /// <param name="electricalBrakePeakPower">The electrical brake peak power for the current <see cref="PowerDataOnMotor"/>.</param>
        /// <param name="deltaT">The time resolution of motor load recording data.</param>
        /// <param name="totalDuration">The total duration of motor load recording data.</param>
        /// <param name="isCustomBrakingResistorSelected">Specifies whether custom braking resistor selection was used</param>
        /// <returns>
        /// Results for the braking resistor dimensioning.
        /// </returns>
        public DriveSystemBrakingResistorDimensioningResults GetDriveSystemBrakingResistorResults(
            string brakingResistorId,
            string frequencyConverterId,
            RelevantData4FreqConvDeratingFactors data4FreqConvDeratingFactors,
            PowerDataOnMotor powerOnMotor,
            double? electricalBrakePeakPower,
            double? deltaT,
            double? totalDuration,
            bool isCustomBrakingResistorSelected
        )
        {
            BrakingResistorData brakingResistorData = null;
            // A custom resistor has no database record, so brakingResistorData stays null and
            // every later resistor-dependent value follows from that.
            if (!isCustomBrakingResistorSelected)
            {
                brakingResistorData =
                    _dbAdapterForFreqConv.GetBrakingResistorDataByID(brakingResistorId); // database call
            }

            // True when no id was given or the lookup found it. False when an id is given but
            // unknown, and also when a custom resistor is selected with a non-empty id, since no
            // lookup is made then.
            var existsBrakingResistorId =
                string.IsNullOrEmpty(brakingResistorId) || brakingResistorData != null;
            // Counts a custom resistor as selected even though no resistor data exists for it.
            var brakingResistorIsSelected = brakingResistorData != null || isCustomBrakingResistorSelected;

            // Takes the first converter with a matching order number, or null if none; the
            // null-conditional accesses below carry that null into the derating and efficiency
            // steps.
            var freqConvProductData = _dbAdapterForFreqConv.GetFrequencyConvertersWithMatchingOrderNumber(frequencyConverterId)
                .FirstOrDefault();
            var freqConvIgbtDeratingCurves =
                _dbAdapterForFreqConv.GetIgbtDeratingCurvesByType(freqConvProductData?.GeneralData.IgbtType ??
                                                                  IgbtTypes.Undefined);

            #region derating
            // Only the inputs needed for resistor derating are supplied; dimensioning
            // specifications and motor currents are passed as null.
            var freqConvDeratingFactors = ConverterDerating.GetDeratingFactors(
                curveData: freqConvProductData?.DeratingCurveData,
                ambientConditions: data4FreqConvDeratingFactors.AmbientConditions,
                permanentlyDivergentSupplyVoltage: data4FreqConvDeratingFactors.Voltage,
                dimensioningSpecifications: null,
                igbtDeratingCurves: freqConvIgbtDeratingCurves,
                motorCurrents: null,
                pulseFrequency: data4FreqConvDeratingFactors.PulseFrequency,
                ratedCurrent: freqConvProductData?.ElectricalData.RatedCurrent.Value,
                powerDeratingFactor: freqConvProductData?.GeneralData?.PowerDeratingFactor?.Value
            );
            // Derating is applied before the calculation, so the ratings used by the calculator
            // and the checks are the derated ones.
            var adjustedBrakingResistorData =
                ConverterDerating.CalculateBrakingResistorAdjustedData(brakingResistorData, freqConvDeratingFactors);
            #endregion derating

            #region calculate results
            var converterEfficiency = 1.0;
            if (freqConvProductData?.ElectricalData?.Efficiency != null)
            {
                // Efficiency is stored in percent, e.g. 97 becomes 0.97; without it, 1.0 leaves
                // powers unscaled.
                converterEfficiency = freqConvProductData.ElectricalData.Efficiency.Value.Value / 100;
            }
            var dimensionedPowerOnMotor = powerOnMotor?.ApplyEfficiency(converterEfficiency);
            // Lifted multiplication: a null peak stays null and is later read as 0 by
            // GetValueOrDefault.
            electricalBrakePeakPower *= converterEfficiency;
            // A missing deltaT or totalDuration becomes 0, which in the calculator gives a
            // regenerative time and duty cycle of 0.
            var brakingResistorDimensioningResults =
                BrakingResistorCalculator.GetFreqConvBrakingResistorDimensioningResults(dimensionedPowerOnMotor?.PowerOnMotor,
                    dimensionedPowerOnMotor?.PowerOnMotorLoadPoints, adjustedBrakingResistorData,
                    null, // no braking chopper provided
                    deltaT.GetValueOrDefault(), totalDuration.GetValueOrDefault(), isCustomBrakingResistorSelected);
            // Set after the call because the calculator takes no electrical brake input; this also
            // applies to its early-return result.
            brakingResistorDimensioningResults.MaximumBrakingPowerFromElectricalBrake = electricalBrakePeakPower;

            // Uses the unscaled motor power profile together with the efficiency-scaled peak.
            var regenerativeEnergyResults =
                RegenerativeEnergyCalculation.RegenerativeEnergyCalculator.RegenerativeEnergyCalculation(
                    powerOnMotor?.PowerOnMotor, electricalBrakePeakPower.GetValueOrDefault()); 
            #endregion calculate results

            #region evaluate results
            // Resistor checks are requested when the id is empty or resolved; otherwise validation
            // type None is passed.
            var validationType =
                existsBrakingResistorId
                    ? BrakingResistorValidationType.BrakingResistor
                    : BrakingResistorValidationType.None;

            var okWithDetails = _freqConvValidationChecks.CheckBrakingResistorRequirements(
                brakingResistorDimensioningResults,
                adjustedBrakingResistorData,
                null, // no braking chopper provided
                regenerativeEnergyResults,
                validationType,
                isCustomBrakingResistorSelected);
            // false states that no braking chopper is present; the last argument says whether a
            // database or custom resistor is chosen.
            var energyDissipationOkWithDetails = _freqConvValidationChecks.CheckEnergyDissipationRequirements(
                regenerativeEnergyResults,
                false, // no braking chopper provided
                brakingResistorIsSelected);

            // The fifth flag reports whether the checks kept the BrakingResistor validation type,
            // the sixth whether derated resistor data exists.
            var drivesystemBrakingResistorDimensioningStatus =
                new DriveSystemBrakingResistorDimensioningStatus(
                    okWithDetails.Ok_MeanBrakingPower,
                    okWithDetails.Ok_MaxBrakingPower,
                    okWithDetails.Ok_Utilization,
                    energyDissipationOkWithDetails.Ok_EnergyDissipation,
                    okWithDetails.BrakingResistorValidationType == BrakingResistorValidationType.BrakingResistor,
                    adjustedBrakingResistorData != null
                );

            DriveSystemBrakingResistorData brakingResistorDimensioningResult = null;
            // Left null when CalculateBrakingResistorAdjustedData returned null.
            if (adjustedBrakingResistorData != null)
            {
                brakingResistorDimensioningResult = new DriveSystemBrakingResistorData(
                    adjustedBrakingResistorData.ContinuousPower,
                    adjustedBrakingResistorData.PeakPower,
                    adjustedBrakingResistorData.StrainPeriod,
                    adjustedBrakingResistorData.CycleTime,
                    adjustedBrakingResistorData.ManufacturerName,
                    adjustedBrakingResistorData.Resistance,
                    adjustedBrakingResistorData.Weight,
                    adjustedBrakingResistorData.ThermostaticSwitch,
                    adjustedBrakingResistorData.MinVoltageLimit,
                    adjustedBrakingResistorData.MaxVoltageLimit
                );
            }
            // Flattens the calculator figures, the status and the resistor data into the returned
            // result.
            return new DriveSystemBrakingResistorDimensioningResults(
                brakingResistorDimensioningResults.LoadCycleDuration,
                brakingResistorDimensioningResults.LoadRegenerativeDutyCycle,
                brakingResistorDimensioningResults.LoadMeanRegenerativePower,
                brakingResistorDimensioningResults.MeanBrakingPower,
                brakingResistorDimensioningResults.MaximumBrakingPowerFromLoad,
                brakingResistorDimensioningResults.MaximumBrakingPowerFromElectricalBrake,
                brakingResistorDimensioningResults.Utilization,
                brakingResistorDimensioningResults.CustomBrakingResistorSelected,
                drivesystemBrakingResistorDimensioningStatus,
                brakingResistorDimensioningResult);
            #endregion evaluate results
        }
        #endregion
    }
}
