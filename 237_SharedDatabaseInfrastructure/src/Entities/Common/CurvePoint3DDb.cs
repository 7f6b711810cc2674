/*
 * Three-dimensional curve point; X, Y and Z have no setters and are set only by the constructor.
 */
namespace Shared.Database.Infrastructure.Entities.Common;

public class CurvePoint3DDb
{
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    
    public CurvePoint3DDb(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }
}
