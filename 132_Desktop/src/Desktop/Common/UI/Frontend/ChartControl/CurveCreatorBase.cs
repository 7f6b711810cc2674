/*
 * Builds a configured Chart from a list of point series, deriving its axes, axis colours and line
 * styles. CreateChartControl is the entry point: it fills in missing Y-axis ids on the series, has
 * ChartSeriesMinMaxHelper compute the X limits and per-axis Y limits, then builds the X axis and
 * one Y axis per labelled series. Y axes take their colour from the display definition whose Kind
 * matches the series, so the style table from CreateDisplayDefinitions drives both series drawing
 * and axis colouring. Derived classes supply the Y-axis labels and may override the minimum
 * distance, the X label and the style table.
 */
using Desktop.Common.UI.Controls.TranslatedText;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Helpers;
using Cyravex.Base.Ui.Controls;
using System.Windows;
using System.Windows.Media;

namespace Desktop.Common.UI.Frontend.ChartControl;

public abstract class CurveCreatorBase()
{
    /// <summary>
    /// Rebuilt on every access by calling CreateDisplayDefinitions, so an override of that method
    /// also changes the axis colour lookup, and each read yields new brush objects.
    /// </summary>
    protected List<DisplayDefinition> DisplayDefinitions => CreateDisplayDefinitions();
    /// <summary>
    /// Passed to ChartSeriesMinMaxHelper when limits are computed; 0.0 unless a derived class
    /// overrides it.
    /// </summary>
    protected virtual double MinDistance => 0.0;
    /// <summary>
    /// Maps a series Id to its Y-axis label, unit and associated axis id. It has no default value,
    /// so a derived class must override it with a non-null dictionary before CreateChartControl or
    /// CreateAxisY runs, as both read it directly.
    /// </summary>
    protected virtual Dictionary<string, AxisLabel> AxisYLabels { get; }
    /// <summary>
    /// Default X-axis description; a new instance is created on each read, and CreateAxisX reads it
    /// several times per axis.
    /// </summary>
    protected virtual AxisLabel AxisXLabel => new()
    {
        LabelId = "ID_Time",
        AssociatedAxis = "X",
        UnitId = "ID_Period_s",
        Alignment = VerticalAlignment.Center
    };

    /// <summary>
    /// Returns null when no limits are given; otherwise the label and unit texts both take their
    /// vertical alignment from AxisXLabel.
    /// </summary>
    protected Axis? CreateAxisX(AxisMinMaxPoints point)
    {
        if (point == null)
        {
            return null;
        }

        return new Axis
        {
            Label = new TranslatedTextControl { TextId = AxisXLabel.LabelId, VerticalAlignment = AxisXLabel.Alignment },
            Unit = new TranslatedTextControl { TextId = AxisXLabel.UnitId, VerticalAlignment = AxisXLabel.Alignment },
            Min = point.Min,
            Max = point.Max
        };
    }

    /// <summary>
    /// Only series whose Id is a key in AxisYLabels get an axis, in the order of the input list.
    /// Limits are looked up by the label's AssociatedAxis, not by the series' own AssociatedAxis,
    /// and the dictionary indexer throws KeyNotFoundException if that axis id has no entry. An
    /// element is null whenever CreateAxisYElement returns null.
    /// </summary>
    protected virtual List<Axis>? CreateAxisY(IList<PointSeries>? pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
    {
        if (pointSeries == null)
        {
            return null;
        }

        return pointSeries.Where(s => AxisYLabels.ContainsKey(s.Id)).Select(s =>
        {
            AxisLabel axisLabel = AxisYLabels[s.Id];
            AxisMinMaxPoints minMax = yMinMaxPoints[axisLabel.AssociatedAxis];
            return CreateAxisYElement(s, axisLabel.AssociatedAxis, axisLabel.LabelId, minMax, VerticalAlignment.Center, axisLabel.UnitId);
        }).ToList();
    }

    /// <summary>
    /// Unlike the label, the unit text is given no vertical alignment.
    /// </summary>
    protected Axis? CreateAxisYElement(PointSeries series, string axisId, string labelId, AxisMinMaxPoints point, VerticalAlignment alignment, string unitId = "")
    {
        if (series == null || point == null)
        {
            return null;
        }

        Axis axis = new()
        {
            Id = axisId,
            Unit = new TranslatedTextControl()
            {
                TextId = unitId
            },
            Label = new TranslatedTextControl()
            {
                TextId = labelId,
                VerticalAlignment = alignment
            },
            Min = point.Min,
            Max = point.Max,
        };

        // The first definition with the same Kind wins; for example a series of Kind "RedDotted"
        // gives a red axis, while a Kind missing from the table falls through to the grey default
        // below.
        Brush? brush = DisplayDefinitions.FirstOrDefault(d => d.Kind == series.Kind)?.Stroke;

        if (brush == null)
        {
            brush = new SolidColorBrush(Colors.Gray);
        }

        axis.AxisColor = brush;

        return axis;
    }

    /// <summary>
    /// Every Kind in this table is distinct, so the first-match lookup in CreateAxisYElement is
    /// unambiguous. Entries with Connected false set no thickness or dash array; in WPF the
    /// StrokeDashArray values are multiples of the stroke thickness, so a pattern of 2,2 at
    /// thickness 3 draws 6-unit dashes and gaps.
    /// </summary>
    protected virtual List<DisplayDefinition> CreateDisplayDefinitions()
    {
        return new List<DisplayDefinition>()
        {
            new DisplayDefinition() { Connected = true, Kind = "BrownConnected", Stroke = new SolidColorBrush(Colors.Chocolate), StrokeThickness = 1},
            new DisplayDefinition() { Connected = true, Kind = "PurpleConnected", Stroke = new SolidColorBrush(Colors.Purple), StrokeThickness = 1},
            new DisplayDefinition() { Connected = true, Kind = "RedConnected", Stroke = new SolidColorBrush(Colors.Red), StrokeThickness = 1},
            new DisplayDefinition() { Connected = true, Kind = "BlueConnected", Stroke = new SolidColorBrush(Colors.Blue), StrokeThickness = 1},

            new DisplayDefinition() { Connected = true, Kind = "BrownConnected2", Stroke = new SolidColorBrush(Colors.Chocolate), StrokeThickness = 2},
            new DisplayDefinition() { Connected = true, Kind = "PurpleConnected2", Stroke = new SolidColorBrush(Colors.Purple), StrokeThickness = 2},
            new DisplayDefinition() { Connected = true, Kind = "RedConnected2", Stroke = new SolidColorBrush(Colors.Red), StrokeThickness = 2},
            new DisplayDefinition() { Connected = true, Kind = "BlueConnected2", Stroke = new SolidColorBrush(Colors.Blue), StrokeThickness = 2},

            new DisplayDefinition() { Connected = true, Kind = "GreenConnected", Stroke = new SolidColorBrush(Colors.Green), StrokeThickness = 1 },
            new DisplayDefinition() { Connected = true, Kind = "GreenConnected2", Stroke = new SolidColorBrush(Colors.Green), StrokeThickness = 2 },
            new DisplayDefinition() { Connected = true, Kind = "BlueConnected3", Stroke = new SolidColorBrush(Colors.Blue), StrokeThickness = 3},
            new DisplayDefinition() { Connected = true, Kind = "GreenConnected3", Stroke = new SolidColorBrush(Colors.Green), StrokeThickness = 3 },

            new DisplayDefinition() { Kind = "BlackDotted", Connected = true, Stroke = Brushes.Black, StrokeDashArray = new DoubleCollection(new List<double> {2,2,2,2}), StrokeThickness = 3 },
            new DisplayDefinition() { Kind = "RedDotted", Connected = true, Stroke = Brushes.Red, StrokeDashArray = new DoubleCollection(new List<double> {2,2,2,2}), StrokeThickness = 3 },
            new DisplayDefinition() { Kind = "GreenDotted", Connected = true, Stroke = Brushes.Green, StrokeDashArray = new DoubleCollection(new List<double> {2,2,2,2}), StrokeThickness = 3 },
            new DisplayDefinition() { Kind = "RedDotted2", Connected = true, Stroke = Brushes.Red, StrokeDashArray = new DoubleCollection(new List<double> { 0, 2, 2, 0 }), StrokeThickness = 2 },
            new DisplayDefinition() { Kind = "GreenDotted2", Connected = true, Stroke = Brushes.Green, StrokeDashArray = new DoubleCollection(new List<double> {2,2,2,2}), StrokeThickness = 2 },
            new DisplayDefinition() { Kind = "BlueDotted2", Connected = true, Stroke = Brushes.Blue, StrokeDashArray = new DoubleCollection(new List<double> { 2, 0, 0, 2 }), StrokeThickness = 2 },
            new DisplayDefinition() { Kind = "RedDotted3", Connected = true, Stroke = Brushes.Red, StrokeDashArray = new DoubleCollection(new List<double> { 0, 2, 2, 0 }), StrokeThickness = 3 },

            new DisplayDefinition() { Kind = "BluePoint", Connected = false, Stroke = Brushes.Blue},
            new DisplayDefinition() { Kind = "GreenPoint", Connected = false, Stroke = Brushes.DarkGreen },
        };
    }

    /// <summary>
    /// Returns null for a null or empty list; width and height are passed to the Chart unchanged.
    /// </summary>
    public Chart? CreateChartControl(IList<PointSeries> pointSeries, double width, double height)
    {
        List<PointSeries> allPointSeries = [];

        if (pointSeries == null || pointSeries.Count == 0)
        {
            return null;
        }

        // Series without an AssociatedAxis get one: "Y0" when AxisYLabels has exactly one entry,
        // otherwise "Y" plus the series index. With three series and two labels, an unassigned
        // third series becomes "Y2"; with one label, every unassigned series shares "Y0".
        for (int i = 0; i < pointSeries.Count; i++)
        {
            PointSeries point = pointSeries[i];
            if (string.IsNullOrEmpty(point.AssociatedAxis))
            {
                point.AssociatedAxis = $"Y{(AxisYLabels.Count == 1 ? 0 : i)}";
            }
        }

        allPointSeries.AddRange(pointSeries);

        if (allPointSeries.Count == 0)
        {
            return null;
        }

        // Computes X limits and per-axis Y limits over all series after their axis ids are set,
        // which is why the assignment loop runs first.
        ChartSeriesMinMaxHelper chartSeriesMinMaxHelper = new(allPointSeries, MinDistance);

        // A separate call from the DisplayDefinitions property used for axis colours, so the
        // chart's list and the colour lookup are different instances built by the same method.
        List<DisplayDefinition> displayDefinitions = CreateDisplayDefinitions();

        // The X axis spans the helper's XMin to XMax, and AxisY receives the helper's YAxisLimits
        // keyed by axis id.
        return new Chart
        {
            Width = width,
            Height = height,
            DisplayDefinitions = displayDefinitions,
            AxisX = CreateAxisX(new AxisMinMaxPoints { Max = chartSeriesMinMaxHelper.XMax, Min = chartSeriesMinMaxHelper.XMin }),
            AxisY = CreateAxisY(pointSeries, chartSeriesMinMaxHelper.YAxisLimits),
            SeriesSource = allPointSeries
        };
    }
}
