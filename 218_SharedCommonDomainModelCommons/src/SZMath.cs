using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;

using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

using static Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Static math helpers for sizing: integer powers, linear inter- and extrapolation, range checks
/// against optional limits, and conversion of torque or force curves into power curves.
/// </summary>
public static class SZMath
{
    //---------------------------------------------------------------------------------------------

    public static double Pow2(this double value)
    {
        return value * value;
    }

    //---------------------------------------------------------------------------------------------

    public static double Pow3(double value)
    {
        return value * value * value;
    }

    //---------------------------------------------------------------------------------------------

    public static double Pow4(double value)
    {
        return value * value * value * value;
    }

    //---------------------------------------------------------------------------------------------

    /// <summary>
    /// Calculate x * (10^y)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static double X_Times_10_Pow_Y(double x, long y)
    {
        // Scales by repeated multiplication, so the loop runs |y| times and rounding can build up;
        // for example x = 2.5, y = -2 multiplies by 0.1 twice and gives about 0.025.
        double result = x;
        long index = y;
        if (y >= 0)
        {
            while (index > 0)
            {
                result *= 10;
                index--;
            }
        }
        else
        {
            while (index < 0)
            {
                result *= 0.1;
                index++;
            }
        }

        return result;
    }

    //---------------------------------------------------------------------------------------------

    public static double Interpolate_Linear(double x0, double y0, double x1, double y1, double x)
    {
        // If x1 equals x0 the division yields infinity or NaN, and so does the result; no check is
        // made here.
        double m = (y1 - y0) / (x1 - x0);
        double b = (-(m)) * x0 + y0;

        return m * x + b;
    }

    /// <summary>
    /// Calculates for given points with constant Y values the X values
    /// </summary>
    /// <param name="x0"></param>
    /// <param name="y0"></param>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="y">point coordinate with Y value for which the X value should be calculated</param>
    /// <returns></returns>
    public static List<double> Interpolate_LinearEx(double x0, double y0, double x1, double y1, double y)
    {
        double deltaY = y1 - y0;
        List<double> interpolatedValues = [];

        // A horizontal segment matches every x between its ends, so both end x values are returned
        // instead of a single point.
        if (Compare.Double.IsEqual(deltaY, 0))
        {
            interpolatedValues.Add(x0);
            interpolatedValues.Add(x1);
        }
        else
        {
            // The line is solved for x as a function of y; for example (0|0) to (10|5) with y = 2
            // gives mX = 2 and x = 4.
            double mX = (x1 - x0) / deltaY;
            double bX = (-mX) * y0 + x0;

            double resultX = mX * y + bX;

            interpolatedValues.Add(resultX);
        }

        return interpolatedValues;
    }

    //---------------------------------------------------------------------------------------------

    /// <summary>
    /// Calculates for given points (x0|y0) and (x1|y1) the y value for given (x|y) point.
    /// </summary>
    /// <param name="x0"></param>
    /// <param name="y0"></param>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="x">point coordinate without Y value</param>
    /// <returns></returns>
    public static double Extrapolate_Linear_Y(double x0, double y0, double x1, double y1, double x)
    {
        double deltaY = y1 - y0;
        double deltaX = x1 - x0;

        // An exact zero test, unlike the tolerant compare used elsewhere in this class, so two
        // nearly equal x values still divide and can return a very large result.
        if (0 == deltaX)
        {
            return double.NaN;
        }
        else
        {
            // The line is anchored at (x1|y1), so an x beyond x1 continues the slope of the last
            // segment.
            return (deltaY / deltaX) * (x - x1) + y1;
        }
    }

    //---------------------------------------------------------------------------------------------

    /// <summary>
    /// Calculates for given points (x0|y0) and (x1|y1) the x value for given (x|y) point.
    /// </summary>
    /// <param name="x0"></param>
    /// <param name="y0"></param>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="y">point coordinate with Y value without X value</param>
    /// <returns></returns>
    public static double Extrapolate_Linear_X(double x0, double y0, double x1, double y1, double y)
    {
        double deltaY = y1 - y0;
        double deltaX = x1 - x0;

        // An exact zero test; a horizontal segment has no single x for a given y, so NaN is
        // returned.
        if (0 == deltaY)
        {
            return double.NaN;
        }
        else
        {
            return (deltaX / deltaY) * (y - y1) + x1;
        }
    }



    /// <summary>
    /// Verifies whether the actual utilization value falls within the given boundaries (inclusive).
    /// If a boundary is null, it is ignored.
    /// </summary>
    /// <param name="minUtilization">minimum or null</param>
    /// <param name="maxUtilization">maximum or null</param>
    /// <param name="actualUtilization">the actual value</param>
    /// <returns>true if between minimum and maximum</returns>
    public static bool IsValueWithinRange(double? minUtilization, double? maxUtilization, double? actualUtilization)
    {
        SZDouble? myMinUtilization = null;
        if (minUtilization.HasValue)
        {
            myMinUtilization = new SZDouble(minUtilization.Value);
        }

        SZDouble? myMaxUtilization = null;
        if (maxUtilization.HasValue)
        {
            myMaxUtilization = new SZDouble(maxUtilization.Value);
        }

        SZDouble? myactualUtilization = null;
        if (actualUtilization.HasValue)
        {
            myactualUtilization = new SZDouble(actualUtilization.Value);
        }

        return IsValueWithinRange(myMinUtilization, myMaxUtilization, myactualUtilization);
    }



    /// <summary>
    /// Verifies whether the actual utilization value falls within the given boundaries (inclusive).
    /// If a boundary is null, it is ignored.
    /// </summary>
    /// <param name="minUtilization">minimum or null</param>
    /// <param name="maxUtilization">maximum or null</param>
    /// <param name="actualUtilization">the actual value</param>
    /// <returns>true if between minimum and maximum</returns>
    public static bool IsValueWithinRange(SZDouble? minUtilization, SZDouble? maxUtilization, double? actualUtilization)
    {
        SZDouble? myactualUtilization = null;
        if (actualUtilization.HasValue)
        {
            myactualUtilization = new SZDouble(actualUtilization.Value);
        }

        return IsValueWithinRange(minUtilization, maxUtilization, myactualUtilization);
    }



    /// <summary>
    /// Verifies whether the actual utilization value falls within the given boundaries (inclusive).
    /// If a boundary is null, it is ignored.
    /// </summary>
    /// <param name="minUtilization">minimum or null</param>
    /// <param name="maxUtilization">maximum or null</param>
    /// <param name="actualUtilization">the actual value</param>
    /// <returns>true if between minimum and maximum</returns>
    public static bool IsValueWithinRange(SZDouble? minUtilization, SZDouble? maxUtilization, SZDouble? actualUtilization)
    {
        // With no limits at all any value passes, even a null actual value.
        if (!minUtilization.HasValue && !maxUtilization.HasValue)
        {
            return true;
        }

        // Once at least one limit is set, a missing actual value counts as out of range.
        if (!actualUtilization.HasValue)
        {
            return false;
        }

        if (minUtilization.HasValue)
        {
            // IsLower and IsGreater are tolerant compares, so a value lying on a boundary within
            // tolerance still counts as inside; both limits are inclusive.
            if (IsLower(actualUtilization.Value, minUtilization.Value))
            {
                return false;
            }
        }

        if (!maxUtilization.HasValue)
        {
            return true;
        }

        return !IsGreater(actualUtilization.Value, maxUtilization.Value);
    }


    // End of IsValueWithinRange


    public static double? GetAvailableMax(double? valueOne, double? valueTwo)
    {
        // A null on either side is ignored, and null is returned only when both are null.
        if (valueOne.HasValue && valueTwo.HasValue)
        {
            return Math.Max(valueOne.Value, valueTwo.Value);
        }
        else if (valueOne.HasValue)
        {
            return valueOne.Value;
        }
        else if (valueTwo.HasValue)
        {
            return valueTwo.Value;
        }

        return null;
    }

    public static double? GetAvailableMin(double? valueOne, double? valueTwo)
    {
        if (valueOne.HasValue && valueTwo.HasValue)
        {
            return Math.Min(valueOne.Value, valueTwo.Value);
        }
        else if (valueOne.HasValue)
        {
            return valueOne.Value;
        }
        else if (valueTwo.HasValue)
        {
            return valueTwo.Value;
        }

        return null;
    }

    /// <summary>
    /// Each step is 1/100 of the curve's x or y span, used to decide when a gap between points is
    /// wide enough to fill.
    /// </summary>
    internal static double PowerCurveStepDivider => 100.0;

    internal static (double xMin, double xMax, double yMin, double yMax) GetCurveBoundaries(List<CurvePoint2D> curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        int count = curve.Count;

        double xMin = double.MaxValue;
        // The maxima start at 0, not at MinValue, so with all-negative values xMax and yMax come
        // out as 0.
        double xMax = 0;
        double yMin = double.MaxValue;
        double yMax = 0;

        // With one point or none, the MaxValue/0 start values are returned unchanged.
        if (count > 1)
        {
            for (int index = 0; index < count; index++)
            {
                xMin = Math.Min(xMin, curve[index].X);
                xMax = Math.Max(xMax, curve[index].X);

                yMin = Math.Min(yMin, curve[index].Y);
                yMax = Math.Max(yMax, curve[index].Y);
            }
        }

        return (xMin, xMax, yMin, yMax);
    }

    internal static (double xStep, double yStep) GetCurveStepValues(double xMin, double xMax, double yMin, double yMax)
    {
        double xStep = (xMax - xMin) / PowerCurveStepDivider;
        double yStep = (yMax - yMin) / PowerCurveStepDivider;

        return (xStep, yStep);
    }

    public static List<CurvePoint2D> GetInterpolatedCurve4PowerCalculation(List<CurvePoint2D> curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        int count = curve.Count;

        // MaxValue steps mean a curve of one point or none never meets the gap test below, so it
        // is returned point for point.
        double xStep = double.MaxValue;
        double yStep = double.MaxValue;

        if (count > 1)
        {
            (double xMin, double xMax, double yMin, double yMax) = GetCurveBoundaries(curve);

            (xStep, yStep) = GetCurveStepValues(xMin, xMax, yMin, yMax);
        }

        List<CurvePoint2D> interpolatedCurveList = [];

        for (int index = 0; index < count; index++)
        {
            // New points are inserted only when the gap is wider than a step in both x and y, so
            // flat or steep segments stay as they are. For example x span 0..5000 gives xStep 50,
            // and a gap from 1000 to 2000 gets about 19 inner points.
            if (index > 0 && Math.Abs(curve[index].X - curve[index - 1].X) > Math.Abs(xStep) && Math.Abs(curve[index].Y - curve[index - 1].Y) > Math.Abs(yStep))
            {
                // Inner points go before the current point, which keeps the result in the same
                // order as the input.
                List<CurvePoint2D> intermediatePoints = GetInterpolatedPoints(curve[index - 1], curve[index], xStep);
                interpolatedCurveList.AddRange(intermediatePoints);
            }

            interpolatedCurveList.Add(curve[index]);
        }

        return interpolatedCurveList;
    }

    /// <summary>
    /// Points are spaced by stepX from point1 up to, but not including, point2 within tolerance. A
    /// non-positive stepX or one pointing away from point2 would never reach the end, so the loop
    /// relies on the input x values rising.
    /// </summary>
    internal static List<CurvePoint2D> GetInterpolatedPoints(CurvePoint2D point1, CurvePoint2D point2, double stepX)
    {
        double deltaX = point2.X - point1.X;
        // Equal x values give a zero divisor here. The caller only gets this far when the x gap is
        // larger than one step.
        double slope = (point2.Y - point1.Y) / deltaX;

        double currentX = point1.X;
        List<CurvePoint2D> interpolatedPoints = [];

        while (IsLower(currentX + stepX, point2.X))
        {
            currentX += stepX;
            double interpolatedY = point1.Y + (currentX - point1.X) * slope;

            CurvePoint2D interpolatedPoint = new(currentX, interpolatedY);
            interpolatedPoints.Add(interpolatedPoint);
        }

        return interpolatedPoints;
    }

    public static ICurve2DAccessor PowerFromTorque(ICurve2DAccessor curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        return ConvertToCurve2D(PowerFromTorque(ConvertToList(curve)));
    }

    public static IReadOnlyList<CurvePoint2D> PowerFromTorque(IReadOnlyList<CurvePoint2D> curve)
    {
        return PowerFromTorque(curve.ToList());
    }

    public static List<CurvePoint2D> PowerFromTorque(List<CurvePoint2D> curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        // The curve is densified first, because power is the product of speed and torque and
        // varies non-linearly between two sparse points.
        List<CurvePoint2D> interpolatedCurveList = GetInterpolatedCurve4PowerCalculation(curve);

        List<CurvePoint2D> powerCurveList = new(interpolatedCurveList.Count);

        foreach (CurvePoint2D point in interpolatedCurveList)
        {
            powerCurveList.Add(PowerFromTorque(point));
        }

        return powerCurveList;
    }

    public static CurvePoint2D PowerFromTorque(CurvePoint2D point)
    {
        ArgumentNullException.ThrowIfNull(point);

        return new CurvePoint2D(point.X, PowerFromTorque(point.X, point.Y));
    }

    // Converts values from:
    // RPM and Nm to kW
    public static double PowerFromTorque(double speed, double torque) // torque can also be negative
    {
        // The divisor is 60000 / (2 * pi), so rpm times Nm gives kW. For example 3000 rpm at 100
        // Nm gives about 31.4 kW.
        return (torque * speed) / 9549.2965855137200;
    }

    public static double? TorqueFromPower(double speed, double power) // power can also be negative
    {
        // Torque cannot be found at standstill, so null is returned instead of dividing by zero.
        if (Compare.Double.IsEqual(speed, 0))
        {
            return null;
        }

        return (power * 9549.2965855137200) / speed;
    }

    public static ICurve2DAccessor PowerFromForce(ICurve2DAccessor curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        return ConvertToCurve2D(PowerFromForce(ConvertToList(curve)));
    }

    internal static List<CurvePoint2D> ConvertToList(ICurve2DAccessor curve)
    {
        List<CurvePoint2D> pointList = [];

        // Only the first GetPointCount entries of the arrays are read.
        int pointCount = curve.GetPointCount();
        (double[] xArray, double[] yArray) = curve.ToArray();

        for (int index = 0; index < pointCount; index++)
        {
            pointList.Add(new CurvePoint2D(xArray[index], yArray[index]));
        }

        return pointList;
    }

    private static Curve2D ConvertToCurve2D(List<CurvePoint2D> pointList)
    {
        int pointCount = pointList.Count;

        double[] xArray = new double[pointCount];
        double[] yArray = new double[pointCount];

        for (int i = 0; i < pointCount; i++)
        {
            xArray[i] = pointList[i].X;
            yArray[i] = pointList[i].Y;
        }

        return new Curve2D(pointCount, xArray, yArray);
    }

    public static IReadOnlyList<CurvePoint2D> PowerFromForce(IReadOnlyList<CurvePoint2D> curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        return PowerFromForce(curve.ToList());
    }

    public static List<CurvePoint2D> PowerFromForce(List<CurvePoint2D> curve)
    {
        ArgumentNullException.ThrowIfNull(curve);

        List<CurvePoint2D> interpolatedCurveList = GetInterpolatedCurve4PowerCalculation(curve);

        List<CurvePoint2D> powerCurveList = new(interpolatedCurveList.Count);

        foreach (CurvePoint2D point in interpolatedCurveList)
        {
            powerCurveList.Add(PowerFromForce(point));
        }

        return powerCurveList;
    }

    public static CurvePoint2D PowerFromForce(CurvePoint2D point)
    {
        ArgumentNullException.ThrowIfNull(point);

        return new CurvePoint2D(point.X, PowerFromForce(point.X, point.Y));
    }

    // Converts
    // (Force) N and (Velocity) m/min to kW
    public static double PowerFromForce(double velocity, double force)  // force can also be negative
    {
        // m/min times N gives N*m/min. Dividing by 60 gives W, and dividing by 1000 gives kW; for
        // example 60 m/min at 1000 N gives 1.
        return (force * velocity) / 60 / 1000;
    }
}
