/*
 * A DataPoint that keeps another point's X with a new Y, and keeps that original point.
 */
using System.Numerics;
using C1.WPF.C1Chart;

namespace Cyravex.Base.Ui.Controls;

public class SeparatorPoint : DataPoint
{
    public SeparatorPoint(DataPoint p, double y) : base(p.X, y)
    {
        this.OriginalPoint = p;
    }

    public DataPoint OriginalPoint { get; }
}
