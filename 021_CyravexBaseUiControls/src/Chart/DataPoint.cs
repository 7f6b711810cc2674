namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// A point of a chart series.
/// </summary>
public class DataPoint
{
    public DataPoint(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }
}
