/*
 * Builds per-axis DC-link power data from a motor power curve, or, when the motor gives none, from
 * the converter's own power values. It also offers cycle-time helpers across axes.
 * DetermineRequiredPowerForDcLink needs converter data from the dimensioning calculator and
 * returns an empty result without it. It then optionally re-discretizes the load, requests the
 * motor curve, resolves a cycle time and a paraxial flag, and hands them to GetPowerData or
 * GetPowerDataByConverter. Continuous power is either a sliding-window maximum over the thermal
 * time constant or a mean of absolute values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.Significance;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Enums;
using Shared.Load.DomainModel;
using CalculatedPowerValues = Shared.DCLink.DomainModel.CalculatedPowerValues;
using Shared.Common.DomainServices.Commons.UtilizationCalculation;

namespace Shared.DCLink.DomainServices
{
    public class PowerCurveCalculations
    {
        /// <summary>
        /// Without converter data for DC-link power, the axis gets cycle time 0, an empty curve and
        /// no calculated values.
        /// </summary>
        public static PowerData DetermineRequiredPowerForDcLink(string axisId, IMechanicalSystemDataForDcLink mechanicalSystemDataForDcLink, IConverterDataForDclink converterData,
            IConverterDimensioningCalculatorForDcLink converterDimensioningCalculatorForDcLink, IMotorData4DcLink motorDataForDcLink, double? commonDeltaT, bool shouldReDiscretize,
            LoadDistribution loadDistribution, System.Threading.CancellationToken cancellationToken)
        {
            var converterDataForDCLinkPower = converterDimensioningCalculatorForDcLink.GetConverterDataForDCLinkPower();
            if (converterDataForDCLinkPower is not null)
            {
                var motorValuesForLoadCalculation = motorDataForDcLink.GetMotorValuesForLoadCalculation();

                (IDiscretizedLoad, ICalculatedLoadPoints) reCalculatedLoadData = (null, null);
                // When not re-discretizing, the motor receives (null, null) as load data and works
                // from its existing load.
                if (shouldReDiscretize)
                {
                    reCalculatedLoadData = ReDiscretizeLoadIfLoadIsValid(axisId, mechanicalSystemDataForDcLink, commonDeltaT, loadDistribution, motorValuesForLoadCalculation);
                }

                var calculatedMotorPowerData = motorDataForDcLink.GetPowerCurve(
                    converterDataForDCLinkPower.ContinuousTerminalVoltage,
                    converterDataForDCLinkPower.ConverterSeriesId,
                    converterDataForDCLinkPower.DcLinkVoltage,
                    reCalculatedLoadData,
                    converterData.GetThermalTimeConstant(),
                    cancellationToken);
                var cycleTime = GetActualCycleTime(axisId, mechanicalSystemDataForDcLink);

                // Paraxial calculation needs a full motor selection that is not a
                // load-characteristic load, a mechanical system valid for it, and a computed motor
                // curve. The converter fallback below is only reached when the curve is null, so
                // from here it always gets false.
                var isParaxialCalculable = !motorDataForDcLink.IsSimpleMotorSelection() &&
                                           !motorDataForDcLink.IsLoadCharacteristicLoad() &&
                                           mechanicalSystemDataForDcLink.IsValidForParaxialCalculations(axisId) &&
                                           calculatedMotorPowerData is not null;

                if (calculatedMotorPowerData is not null)
                {
                    return GetPowerData(axisId, calculatedMotorPowerData, converterDataForDCLinkPower.Efficiency, cycleTime, isParaxialCalculable, converterData.GetThermalTimeConstant());
                }

                // Reached only when the motor delivers no curve, so the result rests on the
                // converter's mean and max power values.
                return GetPowerDataByConverter(axisId, converterDataForDCLinkPower.ConverterPowerValues, converterDataForDCLinkPower.Efficiency, cycleTime, isParaxialCalculable);
            }

            return new PowerData(axisId, 0, new List<double>(), false, null, false);
        }

        /// <summary>
        /// Re-discretizes only with a common time step and a valid mechanical system. Otherwise it
        /// returns (null, null), so the motor keeps its existing load.
        /// </summary>
        private static (IDiscretizedLoad, ICalculatedLoadPoints) ReDiscretizeLoadIfLoadIsValid(string axisId, IMechanicalSystemDataForDcLink mechanicalSystemDataForDcLink, double? commonDeltaT, LoadDistribution loadDistribution, (double? frequency, double? temperature) motorValuesForLoadCalculation)
        {
            if (commonDeltaT is not null && mechanicalSystemDataForDcLink.IsValidMechanicalSystem(axisId) is true)
            {
                return mechanicalSystemDataForDcLink.ReDiscretizeLoadAndLoadPoints(axisId, commonDeltaT.Value, loadDistribution, motorValuesForLoadCalculation);
            }
            return (null, null);
        }

        /// <summary>
        /// Prefers the axis's own cycle time from a valid mechanical system. Otherwise it uses the
        /// minimum cycle time over the loads when that is positive. It falls back to 100 when the
        /// system is null or that minimum is not positive.
        /// </summary>
        private static double GetActualCycleTime(string axisId, IMechanicalSystemDataForDcLink mechanicalSystemDataForDcLink)
        {
            if ((mechanicalSystemDataForDcLink is not null) && (mechanicalSystemDataForDcLink.IsValidMechanicalSystem(axisId) is true))
            {
                return mechanicalSystemDataForDcLink.GetActualCycleTime(axisId);
            }
            return Compare.Double.IsGreater(mechanicalSystemDataForDcLink?.GetMinCycleTimeFromLoads() ?? 0, 0) ? mechanicalSystemDataForDcLink!.GetMinCycleTimeFromLoads() : 100;
        }

        /// <summary>
        /// An empty list gives 0, and null entries count as cycle time 0.
        /// </summary>
        public static double MaxCycleTime(List<PowerData> powerCurvesForEachAxes)
        {
            if (!powerCurvesForEachAxes.Any())
            {
                return 0;
            }

            return powerCurvesForEachAxes.Max(powerCurve => powerCurve?.CycleTime ?? 0);
        }

        public static bool IsParaxialCalculable(List<PowerData> powerDataForEachAxes)
        {
            return ParaxialPowerCalculations.IsParaxialCalculable(powerDataForEachAxes);
        }

        /// <summary>
        /// With a thermal time constant, the cycle is split into equal steps and the maximum
        /// absolute sliding-window value is returned. For example, 2 over 400 values gives steps of
        /// 0.005. Without one, the result is the mean of absolute values, e.g. [-2, 4] gives 3.
        /// </summary>
        internal static double CalculateContinuousPower(List<double> powerValues, double? thermalTimeConstant, double actualCycleTime)
        {
            if (thermalTimeConstant is not null)
            {
                var timeInterval = actualCycleTime / powerValues.Count;
                return SlidingWindow.CalculateMaximumAbsoluteSlidingWindow(thermalTimeConstant, timeInterval, powerValues);
            }

            var avg = 0.0;
            foreach (var value in powerValues)
            {
                avg += Math.Abs(value);
            }

            // The count check sits before the division, so an empty list yields 0 instead of
            // dividing by zero.
            if (!powerValues.Any())
            {
                return 0.0;
            }

            avg /= powerValues.Count;

            return avg;
        }

        /// <summary>
        /// Converts the motor curve to DC-link values, then derives maxima and continuous motoring
        /// and generator power from the same corrected lists. Mechanical and ramp values are passed
        /// through unchanged. A null thermal time constant selects the mean-based continuous power.
        /// </summary>
        internal static PowerData GetPowerData(string axisId, MotorPowerDataForDcLink powerDataOnMotor, double freqConvEfficiency, double actualCycleTime, bool isParaxialCalculable, double? thermalTimeConstant = null)
        {
            var electricalBrakePeakPower = powerDataOnMotor.ElectricalBrakePeakPower;
            var (powerCurveValues, generatorCurveValues) = PowerCalculationHelpers.GetPowerCurveValues(powerDataOnMotor.PowerOnMotor, freqConvEfficiency);
            var powerCurveMaxValues = PowerCalculationHelpers.GetMaxValuesFromPowerValues(powerCurveValues, powerDataOnMotor.PowerOnMotorLoadPoints, electricalBrakePeakPower, freqConvEfficiency, powerDataOnMotor.RampupPowerDataOnMotor);
            var continuousPower = CalculateContinuousPower(powerCurveValues, thermalTimeConstant, actualCycleTime);
            // Runs over the positive magnitudes of the regenerative part, so this is continuous
            // fed-back power, not a signed figure.
            var generatorPower = CalculateContinuousPower(generatorCurveValues, thermalTimeConstant, actualCycleTime);

            var calculatedPower = new CalculatedPowerValues(
               continuousPower: continuousPower,
               powerCurveMaxValues.ActualMaxPower,
               generatorPower,
               powerCurveMaxValues.ActualMaxRegenerativePower,
               powerCurveMaxValues.ActualMaxEmergencyPower,
               powerDataOnMotor.ContinuousMechanicalPower,
               powerDataOnMotor.RampupPowerDataOnMotor?.MaxRampUpMechanicalPower,
               powerDataOnMotor.RampupPowerDataOnMotor?.MaxRampDownMechanicalPower,
               powerDataOnMotor.RampupPowerDataOnMotor?.MaxRampUpInfeedPower,
               powerDataOnMotor.RampupPowerDataOnMotor?.MaxRampDownInfeedPower
               );

            // The fourth argument is true only when the motor curve had samples.
            return new PowerData(axisId, actualCycleTime, powerCurveValues, powerCurveValues.Any(), calculatedPower, isParaxialCalculable);
        }

        /// <summary>
        /// Fallback for axes without a motor curve. When neither the adjusted mean power nor the
        /// simple selection's required mean power is set, it returns an empty result with the
        /// fourth argument false and no calculated values.
        /// </summary>
        internal static PowerData GetPowerDataByConverter(string axisId, ConverterPowerValuesForDcLink converterPowerValues, double converterEfficiency, double actualCycleTime, bool isParaxialCalculable)
        {
            if (converterPowerValues.AdjustedMeanPower == null && converterPowerValues.SimplePowerSelection?.RequiredMeanPower == null)
                return new PowerData(axisId, actualCycleTime, new List<double>(), false, null, isParaxialCalculable);

            double continuousPower = 0;

            // The simple selection wins over the adjusted mean power. Values are multiplied by
            // 1000 before efficiency correction, e.g. a required mean of 5 at 95 percent gives
            // 5000 / 0.95 ≈ 5263.2.
            if (converterPowerValues.SimplePowerSelection?.RequiredMeanPower != null)
                continuousPower = PowerCalculationHelpers.CalculateEfficiency(converterPowerValues.SimplePowerSelection.RequiredMeanPower.Value.Value * 1000, converterEfficiency);
            else if (converterPowerValues.AdjustedMeanPower != null)
                continuousPower = PowerCalculationHelpers.CalculateEfficiency((double)converterPowerValues.AdjustedMeanPower * 1000, converterEfficiency);

            // Max power equals continuous power unless the simple selection gives a required max
            // power.
            double maxPower = continuousPower;

            if (converterPowerValues.SimplePowerSelection?.RequiredMaxPower != null)
                maxPower = PowerCalculationHelpers.CalculateEfficiency(converterPowerValues.SimplePowerSelection.RequiredMaxPower.Value.Value * 1000, converterEfficiency);

            // This is the raw required mean power times 1000, without efficiency correction. It
            // stays null when only the adjusted mean power is set.
            double? requiredEmergencyMaxPower = converterPowerValues.SimplePowerSelection?.RequiredMeanPower != null ? converterPowerValues.SimplePowerSelection.RequiredMeanPower.Value.Value * 1000 : null;

            var calculatedPower = new CalculatedPowerValues(continuousPower, maxPower, 0, 0,
                null, null, null, requiredEmergencyMaxPower, null, null, null, null);
            // The curve list is empty, yet the fourth argument is true, unlike the early return
            // above.
            return new PowerData(axisId, actualCycleTime, new List<double>(), true, calculatedPower, isParaxialCalculable);
        }

        /// <summary>
        /// Ratio of the longest to the shortest load cycle time, e.g. 10 and 2 give 5. It returns 0
        /// when the shortest is 0 to avoid dividing by zero.
        /// </summary>
        public static double GetMinMaxCycleTimeRatio(IMechanicalSystemDataForDcLink mechanicalSystemData)
        {
            var maxCycleTime = GetMaxCycleTime(mechanicalSystemData);
            var minCycleTime = GetMinCycleTime(mechanicalSystemData);
            if (Compare.Double.IsEqual(minCycleTime, 0))
            {
                return 0;
            }
            return maxCycleTime / minCycleTime;
        }

        private static double GetMinCycleTime(IMechanicalSystemDataForDcLink mechanicalSystemData)
        {
            return mechanicalSystemData.GetMinCycleTimeFromLoads();
        }

        private static double GetMaxCycleTime(IMechanicalSystemDataForDcLink mechanicalSystemData)
        {
            return mechanicalSystemData.GetMaxCycleTimeFromLoads();
        }
    }
}
