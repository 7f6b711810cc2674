/*
 * Converts motor-side power values to the DC link by applying converter efficiency. It splits the
 * result into a signed power curve and a non-negative generator curve. It also reduces curves,
 * load points, ramp data and an optional emergency power into one set of maxima.
 * CalculateEfficiency is the shared rule: non-positive power is multiplied by the efficiency
 * fraction and positive power is divided by it.
 */
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.DomainServices
{
    public static class PowerCalculationHelpers
    {
        /// <summary>
        /// Walks the motor values once and fills two lists of equal length: the corrected value,
        /// and at the same index its magnitude if negative or 0 otherwise. Example at 95 percent:
        /// -100 gives -95 and 95, while 190 gives 200 and 0.
        /// </summary>
        internal static (List<double> powerCurveValues, List<double> generatorValues) GetPowerCurveValues(IList<double> powerOnMotor, double converterEfficiency)
        {
            var powerCurveValues = new List<double>();
            var generatorValues = new List<double>();
            foreach (var p in powerOnMotor)
            {
                var efficiencyCorrectedPower = CalculateEfficiency(p, converterEfficiency);
                powerCurveValues.Add(efficiencyCorrectedPower);

                if (Compare.Double.IsLower(efficiencyCorrectedPower, 0))
                {
                    generatorValues.Add(-1 * efficiencyCorrectedPower);
                }
                else
                {
                    generatorValues.Add(0);
                }
            }

            return (powerCurveValues, generatorValues);
        }

        /// <summary>
        /// Max power is the largest of the curve, the corrected load points, the ramp-up infeed
        /// power and 0. Regenerative power is the negated smallest of curve and load points,
        /// floored at 0 and raised to the ramp-down infeed power. The curve must already be
        /// corrected; load points are corrected here. If either sequence is empty, only ramp data
        /// counts.
        /// </summary>
        internal static ActualMaximumPowerData GetMaxValuesFromPowerValues(
            IEnumerable<double> powerCurve,
            IEnumerable<double> motorLoadPoints,
            double? emergencyMaxPower,
            double converterEfficiency,
            RampupPowerDataOnMotor rampupPowerDataOnMotor)
        {
            var actualMaxRegenerativePower = 0.0;
            var actualMaxPower = 0.0;
            var actualMaxEmergencyPower = 0.0;
            if (powerCurve.Any() && motorLoadPoints.Any())
            {
                var loadPoints = motorLoadPoints.Select(x => CalculateEfficiency(x, converterEfficiency));
                actualMaxPower = Math.Max(Math.Max(powerCurve.Max(), loadPoints.Max()), 0);
                var min = Math.Min(powerCurve.Min(), loadPoints.Min());
                actualMaxRegenerativePower = -1 * Math.Min(min, 0);
            }
            actualMaxPower = Math.Max(actualMaxPower, rampupPowerDataOnMotor?.MaxRampUpInfeedPower ?? 0);
            actualMaxRegenerativePower = Math.Max(actualMaxRegenerativePower, rampupPowerDataOnMotor?.MaxRampDownInfeedPower ?? 0);

            if (emergencyMaxPower != null)
            {
                // Scaled by the fraction whatever its sign, e.g. 10000 at 95 gives 9500.
                actualMaxEmergencyPower = emergencyMaxPower.Value * (converterEfficiency / 100);
            }

            return new ActualMaximumPowerData(actualMaxPower, actualMaxRegenerativePower, actualMaxEmergencyPower);
        }

        internal static double CalculateEfficiency(double inputValue, double efficiency)
        {
            // Example at 80 percent: -50 becomes -40, and 40 becomes 50.
            return Compare.Double.IsLowerOrEqual(inputValue, 0) ? inputValue * (efficiency / 100) : inputValue / (efficiency / 100);
        }
    }
}
