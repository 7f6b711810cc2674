/*
 * Turns derating curves into current factors. The temperature factor and the parallel-cable factor
 * are each read from a 2D curve at the given x value, and GetDeratedCurrent multiplies the current
 * by both.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Cable.DomainServices;

public static class PowerCableCurrentDerater
{
    public static double GetDerating4Temperature(int ambientTemperature, CurveData2D deratingCurveTemperature)
    {
        var curve = new Curve2D(deratingCurveTemperature, 1.0, 1.0);

        double derating4Temp = 1.0;
        // When the curve lookup fails the factor is 0, not 1, so the derated current drops to 0.
        if (curve.TryGetYFromX(ambientTemperature, ambientTemperature, out derating4Temp))
        {
            return derating4Temp;
        }
        else
        {
            return 0.0;
        }
    }

    public static double GetDerating4Parallel(int numberParallel, CurveData2D deratingCurveParallel)
    {
        var curve = new Curve2D(deratingCurveParallel, 1.0, 1.0);

        double derating4Parallel = 1.0;
        if (curve.TryGetYFromX(numberParallel, numberParallel, out derating4Parallel))
        {
            return derating4Parallel;
        }
        else
        {
            return 0.0;
        }
    }

    public static double GetDeratedCurrent(double current, int ambientTemperature, CurveData2D deratingCurveTemperature, int numberOfParallelCables, CurveData2D deratingCurveParallel)
    {
        // Example: a current of 100 with a temperature factor of 0.9 and a parallel factor of 0.8
        // gives 72.
        return current *
                 PowerCableCurrentDerater.GetDerating4Temperature(ambientTemperature, deratingCurveTemperature) *
                 PowerCableCurrentDerater.GetDerating4Parallel(numberOfParallelCables, deratingCurveParallel);
    }
}
