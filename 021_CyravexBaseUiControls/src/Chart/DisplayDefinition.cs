using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// How the series of one kind are drawn: line or single symbols, line brush, thickness and dashes, symbol and
/// legend templates; a sector separator series is left out of the legend.
/// </summary>
public class DisplayDefinition
{
    /// <summary>
    /// gets or sets the kind (see <see cref="Series.Kind"/>) this definition is for
    /// </summary>
    public string Kind { get; set; }

    /// <summary>
    /// gets or sets whether the points are joined by a line
    /// </summary>
    public bool Connected { get; set; }

    public Brush Stroke { get; set; }

    public double StrokeThickness { get; set; } = 1;

    public DoubleCollection StrokeDashArray { get; set; }

    public ControlTemplate SymbolTemplate { get; set; }

    public DataTemplate LegendItemTemplate { get; set; }

    public bool IsSectorSeparator { get; set; }
}
