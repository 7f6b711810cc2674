namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The value range of a chart axis.
/// </summary>
public class AxisMinMaxPoints
{
    public string AxisId { get; set; }

    public double Min { get; set; }

    public double Max { get; set; }
}
