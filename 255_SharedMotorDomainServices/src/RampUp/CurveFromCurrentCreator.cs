/*
 * Reduces a torque-over-speed curve so that no point needs more than a target current. A basis
 * point is kept if its current, taken from the injected one-segment calculator, is already at or
 * near the target. Otherwise the torque at that speed is searched by bisection between zero and
 * the original torque until the current matches within 0.1 percent. If any single point cannot be
 * resolved, the whole result is null.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainServices.CurrentCalculations;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.RampUp
{
    public class CurveFromCurrentCreator
    {
        private ICurrentCalculatorForOneSegment CurrentCalculator { get; }
        /// <summary>
        /// This is a fraction, not a percentage: 0.001 allows a 0.1 percent gap between the current
        /// and the target.
        /// </summary>
        internal const double MaxCurrentDeviationPercent = 0.001;
        internal const double MinTorqueDiffTolerance = 0.00001;
        /// <summary>
        /// Caps the bisection passes of one search. A recursive search goes on from the count it
        /// was handed.
        /// </summary>
        internal const int MaxIterations = 100;
        
        public CurveFromCurrentCreator(ICurrentCalculatorForOneSegment currentCalculator)
        {
            CurrentCalculator = currentCalculator;
        }

        public ICurve2DAccessor CreateCurveFromCurrent(ICurve2DAccessor basisCurve, double targetCurrent)
        {
            var basisPoints = basisCurve.GetPoints();
            var result = new Curve2D();
            
            foreach (var basisPoint in basisPoints)
            {
                // An unresolved point discards the whole curve rather than leaving a gap in it.
                if (TryGetTorqueFromCurrentForSinglePoint(basisPoint, targetCurrent, out var resultPoint) == false)
                {
                    return null;
                }
                result.AddPoint(resultPoint);
            }

            return result;
        }

        internal bool TryGetTorqueFromCurrentForSinglePoint(CurvePoint2D point, double targetCurrent, out CurvePoint2D resultPoint)
        {
            resultPoint = null;
            // If the current cannot be computed here, the search below the original torque still
            // runs.
            var inputCurrent = CurrentCalculator.GetCurrentForSegment(point.X, point.Y, false);
            if (inputCurrent.HasValue)
            {
                if (Double.IsLowerOrEqual(inputCurrent.Value, targetCurrent)
                    || IsCurrentValueCloseEnough(inputCurrent.Value, targetCurrent))
                {
                    resultPoint = new CurvePoint2D(point.X, point.Y);
                    return true;
                }
            }

            var actualIterations = 0;
            // The search only goes down, between zero torque and the point's own torque, because
            // that torque already draws too much current or cannot be evaluated.
            if (TryFindTorqueForCurrent(actualIterations, point.X, 0.0, point.Y, targetCurrent, out var newTorque) == false)
            {
                return false;
            }

            resultPoint = new CurvePoint2D(point.X, newTorque);
            return true;
        }

        /// <summary>
        /// Bisection: when the midpoint torque draws less current than the target it becomes the
        /// lower bound, otherwise the upper bound. For example, bounds 0 and 10 try 5, then 7.5 or
        /// 2.5. Where the calculator gives no current, the lower half is searched recursively first
        /// and, if that fails, the search goes on above the midpoint. An interval narrower than the
        /// tolerance with no current ends that branch with false.
        /// </summary>
        internal bool TryFindTorqueForCurrent(int actualIterations, double x, double lowerY, double upperY, double targetCurrent, out double result)
        {
            var oldY = lowerY;
            var oldCurrent = 0.0;
            double? inOutCurrent = null;
            result = 0.0;
            
            while (++actualIterations < MaxIterations)
            {
                var newY = lowerY + (upperY - lowerY) / 2.0;
                inOutCurrent = CurrentCalculator.GetCurrentForSegment(x, newY, false);

                if (inOutCurrent.HasValue)
                {
                    if (FoundValidCurrent(lowerY, upperY, oldY, newY, oldCurrent, inOutCurrent.Value, targetCurrent, ref result))
                    {
                        return true;
                    }
                    
                    if (Double.IsLower(inOutCurrent.Value, targetCurrent))
                    {
                        lowerY = newY;
                    }
                    else
                    {
                        upperY = newY;
                    }
                    oldY = newY;
                    oldCurrent = inOutCurrent.Value;
                }
                else
                {
                    if (upperY - lowerY < MinTorqueDiffTolerance)
                    {
                        return false;
                    }

                    // actualIterations is passed by value, so passes made inside the recursion do
                    // not reduce the passes left in this loop.
                    if (TryFindTorqueForCurrent(actualIterations, x, lowerY, newY, targetCurrent, out result))
                    {
                        return true;
                    }

                    lowerY = newY;
                }
            }
            
            // After the iteration cap this returns the lower torque bound, so the current stays on
            // the low side.
            if (inOutCurrent.HasValue)
            {
                result = lowerY;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts the midpoint when its current is within tolerance or when the upper torque bound
        /// is effectively zero. Once the interval is narrower than the torque tolerance, it also
        /// accepts when the target lies between the previous and the new current, and returns the
        /// smaller of the two torques.
        /// </summary>
        private static bool FoundValidCurrent(double lowerY, double upperY, double oldY, double newY,
            double oldCurrent, double newCurrent,
            double targetCurrent, ref double result)
        {
            if (IsCurrentValueCloseEnough(newCurrent, targetCurrent) || upperY < MinTorqueDiffTolerance)
            {
                result = newY;
                return true;
            }

            if (upperY - lowerY < MinTorqueDiffTolerance)
            {
                if (Double.IsLower(newCurrent, targetCurrent) != Double.IsLower(oldCurrent, targetCurrent))
                {
                    result = System.Math.Min(oldY, newY);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the smaller value with the larger one as a ratio. A value of 9.995 against 10
        /// gives 0.9995, a gap of 0.0005, which passes; 9.98 gives a gap of 0.002 and fails.
        /// </summary>
        internal static bool IsCurrentValueCloseEnough(double value, double referenceValue)
        {
            double deviationPercent;
            if (Double.IsLower(value, referenceValue))
            {
                deviationPercent = value / referenceValue;
            }
            else
            {
                deviationPercent = referenceValue / value;
            }
            return Double.IsLowerOrEqual(1 - deviationPercent, MaxCurrentDeviationPercent);
        }
    }
}
