/*
 * Draws each visible point series as a line or as dots inside the plot area, which is the
 * control's size less its Padding. Each series is scaled to the X axis and to the Y axis whose Id
 * equals its AssociatedAxis. The axis, series and definition properties redraw the chart when they
 * are given a new value. The SeriesSource callback also subscribes to each listed series' Changed
 * event, so a change inside a series redraws the chart too. OnRender builds an id lookup of the Y
 * axes, picks a pen per series from the definition of its Kind, maps the points through ToScreen
 * and then draws them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The chart control that shows <see cref="Series"/> over an X and Y axis (printed motor, load and ramp-up curves).
/// It draws each visible <see cref="PointSeries"/> of <see cref="SeriesSource"/> as a line scaled to the X axis and
/// to the Y axis the series names (<see cref="Series.AssociatedAxis"/>), with the stroke of the
/// <see cref="DisplayDefinition"/> of its kind (else the colour of its Y axis).
/// </summary>
public class Chart : Control
{
    /// <summary>
    /// AffectsRender redraws only when a new Axis object is assigned; setting Min or Max on the
    /// same Axis instance raises no notification, so it shows only at the next render.
    /// </summary>
    public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
        nameof(AxisX), typeof(Axis), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// The items are Axis objects, which OnRender matches by Id against each series'
    /// AssociatedAxis; items of any other type are ignored.
    /// </summary>
    public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
        nameof(AxisY), typeof(IList), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    /// <summary>
    /// Besides redrawing, the change callback moves the Changed subscriptions from the series of
    /// the old list to those of the new one.
    /// </summary>
    public static readonly DependencyProperty SeriesSourceProperty = DependencyProperty.Register(
        nameof(SeriesSource), typeof(IList), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnSeriesSourceChanged));

    /// <summary>
    /// OnRender takes the first definition whose Kind equals a series' Kind; a series with no
    /// matching definition is drawn as a line.
    /// </summary>
    public static readonly DependencyProperty DisplayDefinitionsProperty = DependencyProperty.Register(
        nameof(DisplayDefinitions), typeof(IList<DisplayDefinition>), typeof(Chart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty MeasurementTemplateProperty = DependencyProperty.Register(
        nameof(MeasurementTemplate), typeof(DataTemplate), typeof(Chart), new PropertyMetadata(null));

    public static readonly DependencyProperty ShowCursorProperty = DependencyProperty.Register(
        nameof(ShowCursor), typeof(bool), typeof(Chart), new PropertyMetadata(false));

    public static readonly DependencyProperty LegendBorderThicknessProperty = DependencyProperty.Register(
        nameof(LegendBorderThickness), typeof(Thickness), typeof(Chart), new PropertyMetadata(default(Thickness)));

    public static readonly DependencyProperty LegendBorderBrushProperty = DependencyProperty.Register(
        nameof(LegendBorderBrush), typeof(Brush), typeof(Chart), new PropertyMetadata(null));

    public static readonly DependencyProperty LegendPlacementProperty = DependencyProperty.Register(
        nameof(LegendPlacement), typeof(LegendPlacement), typeof(Chart), new PropertyMetadata(LegendPlacement.Right));

    public static readonly DependencyProperty LegendOrientationProperty = DependencyProperty.Register(
        nameof(LegendOrientation), typeof(Orientation), typeof(Chart), new PropertyMetadata(Orientation.Vertical));

    public Chart()
    {
        // Each chart gets its own list, so definitions added to one chart don't show up on another.
        DisplayDefinitions = new List<DisplayDefinition>();
    }

    public Axis AxisX
    {
        get => (Axis)GetValue(AxisXProperty);
        set => SetValue(AxisXProperty, value);
    }

    /// <summary>gets or sets the Y axes (<see cref="Axis"/> items)</summary>
    public IList AxisY
    {
        get => (IList)GetValue(AxisYProperty);
        set => SetValue(AxisYProperty, value);
    }

    /// <summary>gets or sets the series shown (<see cref="Series"/> items)</summary>
    public IList SeriesSource
    {
        get => (IList)GetValue(SeriesSourceProperty);
        set => SetValue(SeriesSourceProperty, value);
    }

    public IList<DisplayDefinition> DisplayDefinitions
    {
        get => (IList<DisplayDefinition>)GetValue(DisplayDefinitionsProperty);
        set => SetValue(DisplayDefinitionsProperty, value);
    }

    /// <summary>gets or sets the template of the measurement shown at the cursor</summary>
    public DataTemplate MeasurementTemplate
    {
        get => (DataTemplate)GetValue(MeasurementTemplateProperty);
        set => SetValue(MeasurementTemplateProperty, value);
    }

    public bool ShowCursor
    {
        get => (bool)GetValue(ShowCursorProperty);
        set => SetValue(ShowCursorProperty, value);
    }

    public Thickness LegendBorderThickness
    {
        get => (Thickness)GetValue(LegendBorderThicknessProperty);
        set => SetValue(LegendBorderThicknessProperty, value);
    }

    public Brush LegendBorderBrush
    {
        get => (Brush)GetValue(LegendBorderBrushProperty);
        set => SetValue(LegendBorderBrushProperty, value);
    }

    public LegendPlacement LegendPlacement
    {
        get => (LegendPlacement)GetValue(LegendPlacementProperty);
        set => SetValue(LegendPlacementProperty, value);
    }

    public Orientation LegendOrientation
    {
        get => (Orientation)GetValue(LegendOrientationProperty);
        set => SetValue(LegendOrientationProperty, value);
    }

    /// <summary>
    /// A changed series (points, visibility, ...) redraws the chart.
    /// </summary>
    private static void OnSeriesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var chart = (Chart)d;
        // The old value is null on the first assignment, so the empty sequence stands in for it;
        // OfType skips items that are not Series.
        foreach (var series in (e.OldValue as IList)?.OfType<Series>() ?? Enumerable.Empty<Series>())
        {
            series.Changed -= chart.OnSeriesChanged;
        }

        foreach (var series in (e.NewValue as IList)?.OfType<Series>() ?? Enumerable.Empty<Series>())
        {
            series.Changed += chart.OnSeriesChanged;
        }
    }

    /// <summary>
    /// InvalidateVisual schedules a new OnRender pass, which rebuilds every line from the current
    /// data.
    /// </summary>
    private void OnSeriesChanged(object sender, System.EventArgs e) => InvalidateVisual();

    protected override void OnRender(DrawingContext drawingContext)
    {
        // Clamping at zero keeps the Rect valid when the padding exceeds the control's size. For
        // example, a control 100 wide with a left and right padding of 10 gets a plot area 80
        // wide.
        var area = new Rect(Padding.Left, Padding.Top,
            System.Math.Max(0, ActualWidth - Padding.Left - Padding.Right),
            System.Math.Max(0, ActualHeight - Padding.Top - Padding.Bottom));
        // The background fills the whole control before the early return, so a chart without axes
        // or series still shows it.
        drawingContext.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));
        if (AxisX == null || SeriesSource == null || area.Width <= 0 || area.Height <= 0)
        {
            return;
        }

        // Axes without an Id are dropped, and for a repeated Id the first axis in the list wins.
        // With two axes "Y0", series naming "Y0" use the earlier one.
        var axesY = AxisY?.OfType<Axis>().Where(a => a.Id != null).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First())
                    ?? new Dictionary<string, Axis>();
        // Only PointSeries items are drawn here; hidden series and series without a point list are
        // skipped.
        foreach (var series in SeriesSource.OfType<PointSeries>().Where(s => s.IsVisible && s.Points != null))
        {
            // A series whose axis id matches no Y axis is not drawn at all.
            if (!axesY.TryGetValue(series.AssociatedAxis ?? string.Empty, out var axisY))
            {
                continue;
            }

            var definition = DisplayDefinitions?.FirstOrDefault(x => x.Kind == series.Kind);
            // The brush is taken in order from the definition's Stroke, then the Y axis colour,
            // then Foreground, then black. The thickness is the definition's StrokeThickness, or 1
            // when there is no definition.
            var pen = new Pen(definition?.Stroke ?? axisY.AxisColor ?? Foreground ?? Brushes.Black, definition?.StrokeThickness ?? 1);
            if (definition?.StrokeDashArray != null)
            {
                pen.DashStyle = new DashStyle(definition.StrokeDashArray, 0);
            }

            // The points keep their list order, so the line follows that order rather than
            // increasing X.
            var points = series.Points.Select(p => ToScreen(p, AxisX, axisY, area)).ToList();
            if (points.Count == 0)
            {
                continue;
            }

            // Unconnected kinds become filled dots whose radius is the pen thickness plus one; a
            // thickness of 1 gives dots of radius 2.
            if (definition != null && !definition.Connected)
            {
                points.ForEach(p => drawingContext.DrawEllipse(pen.Brush, null, p, pen.Thickness + 1, pen.Thickness + 1));
                continue;
            }

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                // The figure is unfilled and is closed back to its first point only when the
                // series is Closed; a single point yields no visible segment.
                context.BeginFigure(points[0], false, series.Closed);
                context.PolyLineTo(points.Skip(1).ToList(), true, false);
            }

            // Points outside an axis range map outside the plot area, so the line is clipped to
            // it. The clip is popped again before the next series.
            drawingContext.PushClip(new RectangleGeometry(area));
            drawingContext.DrawGeometry(null, pen, geometry);
            drawingContext.Pop();
        }
    }

    /// <summary>
    /// Maps a data point into the plot area: the axis minimum lies at the left/bottom edge, the maximum at the
    /// right/top edge; an empty range maps to the start edge.
    /// </summary>
    private static Point ToScreen(DataPoint point, Axis axisX, Axis axisY, Rect area)
    {
        double spanX = axisX.Max - axisX.Min;
        double spanY = axisY.Max - axisY.Min;
        // With an X axis from 0 to 100 and an area starting at 10 that is 80 wide, X = 25 gives
        // 0.25, which lands at 30. A range whose Max is not above Min gives 0 for every point.
        double x = spanX > 0 ? (point.X - axisX.Min) / spanX : 0;
        double y = spanY > 0 ? (point.Y - axisY.Min) / spanY : 0;
        // Screen Y grows downward, so the fraction is subtracted from the bottom edge. The axis
        // Max then lands at the top: with Bottom 70 and Height 60, a fraction of 1 gives 10.
        return new Point(area.Left + x * area.Width, area.Bottom - y * area.Height);
    }
}
