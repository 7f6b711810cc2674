/*
 * Estimates motor utilization from a load cycle. It first computes a thermal utilization in
 * percent from effective and continuous torque, then scales it by average speed, and finally finds
 * the peak share of the maximum possible torque along the motor's max curve. Each Try method
 * zeroes its out value, returns false on unusable input, and otherwise fills the value.
 * CalculateEstimatedValues chains them in order, stores values in EstimatedResults and sets Ok or
 * Error flags against limits of 200 and 150. A failed thermal step returns before the torque step
 * runs.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.Checks;
public static class EstimatedValuesCalculator
{
    /// <summary>
    /// Rejects a continuous torque that is zero, negative, infinite or NaN, and an effective torque
    /// that is positive infinity or NaN. The result is the absolute ratio in percent; for example,
    /// effective torque -30 against 40 gives 75.
    /// </summary>
    public static bool TryCalculateEstimatedValueForThermalUtilizationUnadjusted(double maxContinuousTorqueDerated, double effectiveTorqueOnMotorOutput, out double estimatedValueForThermalUtilizationUnadjusted)
    {
        estimatedValueForThermalUtilizationUnadjusted = 0;
        if (0 >= maxContinuousTorqueDerated || double.IsPositiveInfinity(maxContinuousTorqueDerated) || double.IsNaN(maxContinuousTorqueDerated) ||
            double.IsPositiveInfinity(effectiveTorqueOnMotorOutput) || double.IsNaN(effectiveTorqueOnMotorOutput))
        {
            return false;
        }

        if (!Double.IsEqual(0, maxContinuousTorqueDerated))
        {
            estimatedValueForThermalUtilizationUnadjusted = Math.Abs(effectiveTorqueOnMotorOutput / maxContinuousTorqueDerated * 100);
        }

        return true;
    }

    /// <summary>
    /// Starts from the unadjusted value and scales it by the ratio of average to rated speed. The
    /// unadjusted value must be finite and not negative; NaN also fails because every comparison
    /// with NaN is false.
    /// </summary>
    public static bool TryCalculateEstimatedValueForThermalUtilizationAdjusted(
        double averageSpeedOnMotorOutput,
        double ratedSpeed,
        double estimatedValueForThermalUtilizationUnadjusted,
        bool reductionInPause,
        out double estimatedValueForThermalUtilizationAdjusted)
    {
        estimatedValueForThermalUtilizationAdjusted = 0;
        if (0 >= ratedSpeed || double.IsPositiveInfinity(ratedSpeed) || double.IsNaN(ratedSpeed) ||
            double.IsPositiveInfinity(averageSpeedOnMotorOutput) || double.IsNaN(averageSpeedOnMotorOutput) ||
            !(0 <= estimatedValueForThermalUtilizationUnadjusted) || double.IsPositiveInfinity(estimatedValueForThermalUtilizationUnadjusted))
        {
            return false;
        }

        estimatedValueForThermalUtilizationAdjusted = estimatedValueForThermalUtilizationUnadjusted;

        double ratio = Math.Abs(averageSpeedOnMotorOutput / ratedSpeed);

        // Above rated speed the value grows with the ratio; for example, ratio 2 turns 50 into
        // 100. Ratios from 0.5 to 1, or below 0.5 without pause reduction, keep the unadjusted
        // value.
        if (1 < ratio) //high speed
        {
            estimatedValueForThermalUtilizationAdjusted = estimatedValueForThermalUtilizationUnadjusted * ratio;
        }
        else if (0.5 > ratio && reductionInPause) //low speed
        {
            // With pause reduction at low speed, the factor rises linearly to 1.33 at standstill.
            // For example, ratio 0.2 gives 1 + 0.66 × 0.3 = 1.198, turning 50 into 59.9.
            estimatedValueForThermalUtilizationAdjusted = estimatedValueForThermalUtilizationUnadjusted * (1 + (0.66 * (0.5 - ratio)));
        }

        return true;
    }

    /// <summary>
    /// Estimated value of utilization of torque (<i>EstimatedValueForUtilizationOfMaxPossibleTorque</i>) is calculated as maximum 
    /// of ratio of torque on output shaft <i>WorkLoad</i> to max possible torque 
    /// (calculated using maximum characteristic curve <i>MaxCurveAccessor</i> from motor curves).
    /// If there is any issue during calculation it will return false and calculated value will be incorrect.
    /// </summary>
    /// <param name="loadPoints">Collection of load points with given torques and speeds</param>
    /// <returns>False when input values are incorrect or result is unreasonable otherwise true</returns>
    public static bool TryCalculateEstimatedValueForUtilizationOfMaxPossibleTorque(IReadOnlyList<ILoadPoint4MaxValues> loadPoints,
        Common.DomainModel.Commons.Curves.ICurve2DAccessor characteristicCurveAccess,
        out double estimatedValueForUtilizationOfMaxPossibleTorque)
    {
        estimatedValueForUtilizationOfMaxPossibleTorque = 0;
        if (loadPoints == null || characteristicCurveAccess == null || 0 >= characteristicCurveAccess.GetPointCount())
        {
            return false;
        }

        // The first lookup starts at the curve's last point. The index each lookup returns is
        // passed to the next call, so consecutive load points continue from where the previous one
        // stopped.
        int startIndex = characteristicCurveAccess.GetPointCount() - 1;

        foreach (var point in loadPoints)
        {
            // Signs are dropped, so negative speeds and torques are looked up and compared as
            // magnitudes.
            var speed = Math.Abs(point.WorkSpeed);
            var speedToFind = Math.Abs(point.WorkSpeed);
            var torqueOnOutputShaft = Math.Abs(point.WorkLoad);

            // One failed lookup ends the method with false, and the out value holds only the
            // maximum reached so far.
            if (!characteristicCurveAccess.TryGetYFromXReverse(speed, speedToFind, startIndex, out startIndex, out var maxPossibleTorque))
            {
                return false;
            }

            // Keeps the largest percentage over all points, starting from 0. For example, 60
            // against 80 gives 75. An empty list returns true with 0.
            var thisUtilization = torqueOnOutputShaft / maxPossibleTorque * 100;
            estimatedValueForUtilizationOfMaxPossibleTorque = Double.IsGreater(thisUtilization, estimatedValueForUtilizationOfMaxPossibleTorque) ?
                thisUtilization : estimatedValueForUtilizationOfMaxPossibleTorque;
        }

        return true;
    }

    public static EstimatedResults CalculateEstimatedValues(double effectiveTorqueOnMotorOutput,
                                                            double averageSpeedOnMotorOutput,
                                                            MotorProductData? motorProductData,
                                                            MotorDataAdjusted? motorDataAdjusted,
                                                            IReadOnlyList<ILoadPoint4MaxValues> loadPointsReduced)
    {
        var result = new EstimatedResults();

        // Without product data or adjusted motor data, the results object is returned as
        // constructed, with no value or flag set here.
        if (motorProductData is null || motorDataAdjusted is null)
        {
            return result;
        }

        double maxContinuousTorqueDerated = motorDataAdjusted.MotorCurvesAdjusted.MaxTorqueFromContinuousCharacteristicCurveDerated;
        double ratedSpeed = motorProductData.OperationalData.RatedSpeed!.Value;
        bool reductionInPause = motorProductData.BasicData.IsPauseReduced;
        var maxCurveAccessor = motorDataAdjusted.MotorCurvesAdjusted.MaxCurveAccessor;

        bool unadjustedCalculated = EstimatedValuesCalculator.TryCalculateEstimatedValueForThermalUtilizationUnadjusted(maxContinuousTorqueDerated, effectiveTorqueOnMotorOutput, out double estimatedValueForThermalUtilizationUnadjusted);
        if (unadjustedCalculated)
        {
            result.ThermalUtilizationUnadjusted = estimatedValueForThermalUtilizationUnadjusted;
        }
        // The adjusted value is only calculated when the unadjusted calculation succeeded;
        // otherwise thermal utilization is reported as not ok.
        if (unadjustedCalculated && EstimatedValuesCalculator.TryCalculateEstimatedValueForThermalUtilizationAdjusted(averageSpeedOnMotorOutput, ratedSpeed, estimatedValueForThermalUtilizationUnadjusted, reductionInPause, out double estimatedValueForThermalUtilizationAdjusted))
        {
            result.ThermalUtilizationAdjusted = estimatedValueForThermalUtilizationAdjusted;

            // Passes when the adjusted value is at most 200, as judged by the Significance
            // comparer.
            result.OkThermalUtilization = Double.IsLowerOrEqual(estimatedValueForThermalUtilizationAdjusted, new SZDouble(200, 3)) ? ValidationResult.Ok : ValidationResult.Error;
        }
        else
        {
            result.OkThermalUtilization = ValidationResult.Error;
            return result;
        }

        // Reached only after the thermal step succeeded. The reduced load points are checked
        // against the adjusted max curve, with a limit of 150.
        if (TryCalculateEstimatedValueForUtilizationOfMaxPossibleTorque(loadPointsReduced, maxCurveAccessor, out double estimatedValueForUtilizationOfMaxPossibleTorque))
        {
            result.UtilizationOfMaxPossibleTorque = estimatedValueForUtilizationOfMaxPossibleTorque;

            result.OkUtilizationOfMaxPossibleTorque = Double.IsLowerOrEqual(estimatedValueForUtilizationOfMaxPossibleTorque, new SZDouble(150, 3)) ? ValidationResult.Ok : ValidationResult.Error;
        }
        else
        {
            // A failure marks torque utilization as Error and leaves its value unset.
            result.OkUtilizationOfMaxPossibleTorque = ValidationResult.Error;
            return result;
        }
        return result;
    }
}
