using System.Windows.Media;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// An axis of a <see cref="Chart"/>: its id ("X", "Y0", "Y1", ...; a series names its Y axis by this id), its
/// value range, colour, label and unit (text or element) and whether it is shown.
/// </summary>
public class Axis
{
    public string Id { get; set; }

    public double Min { get; set; }

    public double Max { get; set; }

    public Brush AxisColor { get; set; }

    public object Label { get; set; }

    public object Unit { get; set; }

    public bool IsVisible { get; set; } = true;
}
