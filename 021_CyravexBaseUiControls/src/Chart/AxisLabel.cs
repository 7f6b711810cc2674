using System.Windows;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The label of a chart axis: the axis it belongs to ("X", "Y0", "Y1", ...), the text ids of its name and
/// unit, and how both are aligned.
/// </summary>
public class AxisLabel
{
    public string AssociatedAxis { get; set; }

    public string LabelId { get; set; }

    public string UnitId { get; set; }

    public VerticalAlignment Alignment { get; set; } = VerticalAlignment.Center;
}
