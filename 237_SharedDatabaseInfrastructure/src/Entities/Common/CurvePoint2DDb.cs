/*
 * Two-dimensional curve point; X and Y have no setters and are fixed by the constructor.
 */
namespace Shared.Database.Infrastructure.Entities.Common;

public class CurvePoint2DDb
{
    public double X { get; }
    public double Y { get; }

    public CurvePoint2DDb(double x, double y)
    {
        X = x;
        Y = y;
    }
}
