/*
 * Produces one winding temperature per input speed, either read off a piecewise-linear curve
 * through the stored points (S1 case) or as one constant repeated (max case). The constructor
 * checks the curve once, and CalculateWindingTemp picks the path from its flag.
 */
using MathNet.Numerics.Interpolation;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.Common;

public class WindingTempCalculator
{
    private readonly IReadOnlyList<CurvePoint> _curvePoints;
    private const double WindingTempCold = 20;

    /// <summary>
    /// At least two points are required because a linear spline needs two points to form a segment.
    /// </summary>
    public WindingTempCalculator(IReadOnlyList<CurvePoint> curvePoints)
    {
        if (curvePoints == null)
            throw new ArgumentNullException(nameof(curvePoints));
        if (curvePoints.Count < 2)
            throw new ArgumentOutOfRangeException(nameof(curvePoints));
        _curvePoints = curvePoints;
    }

    /// <summary>
    /// speedValues is checked for null here, before either path reads it; the returned list always
    /// has the same length as speedValues.
    /// </summary>
    public IReadOnlyList<double> CalculateWindingTemp(IReadOnlyList<double> speedValues, bool isWindingCold,
        bool isForS1)
    {
        if (speedValues == null)
            throw new ArgumentNullException(nameof(speedValues));
        return isForS1
            ? CalculateWindingTempForS1(speedValues)
            : CalculateWindingTempForMax(speedValues, isWindingCold);
    }

    internal List<double> CalculateWindingTempForS1(IReadOnlyList<double> speedValues)
    {
        // The spline is rebuilt from the stored points on every call, using X as the query axis
        // and Y as the temperature.
        var interpolation =
            LinearSpline.Interpolate(_curvePoints.Select((x) => x.X), _curvePoints.Select((y) => y.Y));
        var temps = new List<double>(speedValues.Count);
        foreach (var value in speedValues)
        {
            // The curve is queried at speed × 60, so an input of 25 gives a lookup at 1500 on the
            // X axis.
            double speedAsQuery = value * 60;
            temps.Add(interpolation.Interpolate(speedAsQuery));
        }

        return temps;
    }

    internal List<double> CalculateWindingTempForMax(IReadOnlyList<double> speedValues, bool isWindingCold)
    {
        // The speeds themselves are ignored here: a cold winding gives 20 for every entry,
        // otherwise the Y of the first curve point is used.
        var max = isWindingCold ? WindingTempCold : _curvePoints[0].Y;
        var temps = new List<double>(speedValues.Count);
        for (var i = 0; i < speedValues.Count; i++)
            temps.Add(max);

        return temps;
    }
}
