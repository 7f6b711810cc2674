/*
 * Computes thermal utilization in percent as the effective torque divided by the torque that the
 * curve allows at the average speed.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;

namespace Shared.Motor.DomainServices.ThermalUtilization
{
    internal class ThermalUtilizationCalculator : IThermalUtilizationCalculator
    {
        private readonly ICurve2DAccessor Curve;

        public ThermalUtilizationCalculator(ICurve2DAccessor curveAcc)
        {
            Curve = curveAcc ?? throw new ArgumentNullException(nameof(curveAcc), @"ThermalUtilizationCalculator called with Curve accessor null");
        }

        public double? GetThermalUtilization(double averageSpeed, double effectiveTorque)
        {
            //speed zero is a valid value
            if (Double.IsEqual(averageSpeed, 0) &&
                Double.IsEqual(effectiveTorque, 0))
            {
                return 0;
            }
            // A point with both speed and torque at zero has already returned 0, so null is left
            // only for the cases below.
            double? thermalUtilization = null;

            // Stays null when the curve has no value at this speed or its torque there is zero,
            // which also keeps the division away from zero.
            if (Curve.TryGetYFromX(averageSpeed,
                                     averageSpeed,
                                     out double maxTorq)
                && !Double.IsEqual(0, maxTorq))
            {
                // Example: 40 Nm against a curve torque of 80 Nm gives 50.
                thermalUtilization = 100.0d * effectiveTorque / maxTorq;
            }
            return thermalUtilization;
        }
    }
}
