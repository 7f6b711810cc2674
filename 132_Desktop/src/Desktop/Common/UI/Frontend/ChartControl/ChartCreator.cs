using Desktop.Common.UI.Controls.TranslatedText;
using Desktop.Common.UI.Helpers;
using Cyravex.Base.Ui.Controls;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using System.Windows;
using System.Windows.Media;

namespace Desktop.Common.UI.Frontend.ChartControl;

/// <summary>
/// Builds a <see cref="Chart"/> from point series: one X axis, a Y axis per labelled series, the
/// display definitions of the series kinds. The curve creators of the ramp-up, load cycle and motor
/// views derive from it and override labels, axes and definitions.
/// </summary>
public abstract class ChartCreator
{
    public virtual double MinDistance => 0.0;

    /// <summary>Labels of the Y axes by series id; a series without an entry gets no axis.</summary>
    public virtual Dictionary<string, AxisLabel> AxisYLabels { get; } = new();

    public virtual AxisLabel AxisXLabel => new()
    {
        LabelId = "ID_Time",
        AssociatedAxis = "X",
        UnitId = "ID_Period_s",
        Alignment = VerticalAlignment.Center
    };

    public virtual List<DisplayDefinition> CreateDisplayDefinitions() => new();

    public virtual List<Axis> CreateAxisY(IList<PointSeries> pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
    {
        if (pointSeries == null)
        {
            return null;
        }

        return pointSeries.Where(s => AxisYLabels.ContainsKey(s.Id)).Select(s =>
        {
            AxisLabel axisLabel = AxisYLabels[s.Id];
            return CreateAxisYElement(s, axisLabel.AssociatedAxis, axisLabel.LabelId, yMinMaxPoints[axisLabel.AssociatedAxis], axisLabel.Alignment, axisLabel.UnitId);
        }).ToList();
    }

    /// <summary>A Y axis coloured like its series (gray when no display definition matches the kind).</summary>
    public Axis CreateAxisYElement(PointSeries series, string axisId, string labelId, AxisMinMaxPoints point, VerticalAlignment alignment, string unitId = "")
    {
        if (series == null || point == null)
        {
            return null;
        }

        return new Axis
        {
            Id = axisId,
            Unit = new TranslatedTextControl { TextId = unitId },
            Label = new TranslatedTextControl { TextId = labelId, VerticalAlignment = alignment },
            Min = point.Min,
            Max = point.Max,
            AxisColor = CreateDisplayDefinitions().FirstOrDefault(d => d.Kind == series.Kind)?.Stroke ?? new SolidColorBrush(Colors.Gray)
        };
    }

    /// <summary>
    /// The chart of the given series, or null for none. Series without an axis go to "Y0" when there
    /// is one Y label, else to "Y" + their index.
    /// </summary>
    public Chart CreateChart(IList<PointSeries> pointSeries, double width, double height)
    {
        if (pointSeries == null || pointSeries.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < pointSeries.Count; i++)
        {
            if (string.IsNullOrEmpty(pointSeries[i].AssociatedAxis))
            {
                pointSeries[i].AssociatedAxis = $"Y{(AxisYLabels.Count == 1 ? 0 : i)}";
            }
        }

        var allPointSeries = new List<PointSeries>(pointSeries);
        var minMax = new ChartSeriesMinMaxHelper(allPointSeries, MinDistance);
        return new Chart
        {
            Width = width,
            Height = height,
            DisplayDefinitions = CreateDisplayDefinitions(),
            AxisX = new Axis
            {
                Label = new TranslatedTextControl { TextId = AxisXLabel.LabelId, VerticalAlignment = AxisXLabel.Alignment },
                Unit = new TranslatedTextControl { TextId = AxisXLabel.UnitId, VerticalAlignment = AxisXLabel.Alignment },
                Min = minMax.XMin,
                Max = minMax.XMax
            },
            AxisY = CreateAxisY(allPointSeries, minMax.YAxisLimits),
            SeriesSource = allPointSeries
        };
    }

    /// <summary>
    /// Adds the points of a curve as a series of the given kind on the given axis. A series of the
    /// same id among the old curves hands on its visibility (the user may have hidden it).
    /// </summary>
    public static void InsertPointSeries(List<PointSeries> list, List<CurvePoint2D> points, List<PointSeries> oldCurves, string pointSeriesId, string seriesKind, string associatedAxis)
    {
        if (points == null || points.Count == 0)
        {
            return;
        }

        list.Add(new PointSeries
        {
            Id = pointSeriesId,
            Kind = seriesKind,
            AssociatedAxis = associatedAxis,
            IsVisible = oldCurves?.FirstOrDefault(c => c.Id == pointSeriesId)?.IsVisible ?? true,
            Points = points.Select(p => new DataPoint(p.X, p.Y)).ToList()
        });
    }

    /// <summary>Lets every Y axis start at zero at the latest (a positive minimum is lowered to 0).</summary>
    public static void FixYAxisMinValue(Chart chart)
    {
        if (chart?.AxisY == null)
        {
            return;
        }

        foreach (Axis axis in chart.AxisY)
        {
            if (axis.Min > 0)
            {
                axis.Min = 0;
            }
        }
    }
}
