/*
 * Code-behind for a chart of load intervals and its zoom controls. Setting Loads rebuilds the
 * chart inside one BeginUpdate/EndUpdate batch. It adds one HighLowSeries per LoadType, then the
 * item names and a palette in the same order, then a new tooltip manager bound to the current
 * loads. Zoom is on the X axis only. The slider, the Fit button and the chart's scale/translate
 * actions all change AxisX.Scale. RestoreSlider and RestoreScrollBar then bring the slider and
 * scrollbar back in line with that scale. The action handlers are detached on Unloaded and
 * attached again on Loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using C1.WPF.C1Chart;
using Cursors = System.Windows.Input.Cursors;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Controls;

public partial class LoadsChart
{
    public static readonly DependencyProperty LoadsProperty = DependencyProperty.Register(nameof(Loads),
        typeof(IEnumerable<Core.ValueObjects.ILoadData>), typeof(LoadsChart),
        new PropertyMetadata(null, OnLoadsChanged));

    public static readonly DependencyProperty LoadToolTipTemplateProperty =
        DependencyProperty.Register(nameof(LoadToolTipTemplate), typeof(DataTemplate), typeof(LoadsChart));

    public static readonly DependencyProperty ShowZoomSliderProperty = DependencyProperty.Register(
        nameof(ShowZoomSlider), typeof(bool), typeof(LoadsChart), new PropertyMetadata(true, OnShowZoomSliderChanged));

    /// <summary>
    /// The smallest X-axis scale. InitZoom sets it as the axis minimum, and RestoreZoom ignores any
    /// request below it.
    /// </summary>
    private const double MinSliderValue = 0.1;
    private LoadToolTipManager _toolTipManager;

    public LoadsChart()
    {
        InitializeComponent();
        Chart_Loads.ActionEnter += OnActionsEnter;
        Chart_Loads.ActionLeave += OnActionLeave;
        Unloaded += OnUnloaded;
        Loaded += OnLoaded;
        InitZoom();
        RestoreScrollBar();
    }

    public IEnumerable<Core.ValueObjects.ILoadData> Loads
    {
        get => (IEnumerable<Core.ValueObjects.ILoadData>)GetValue(LoadsProperty);
        set => SetValue(LoadsProperty, value);
    }

    public DataTemplate LoadToolTipTemplate
    {
        get => (DataTemplate)GetValue(LoadToolTipTemplateProperty);
        set => SetValue(LoadToolTipTemplateProperty, value);
    }

    public bool ShowZoomSlider
    {
        get => (bool)GetValue(ShowZoomSliderProperty);
        set => SetValue(ShowZoomSliderProperty, value);
    }

    private void Button_Fit_OnClick(object sender, RoutedEventArgs e)
    {
        Chart_Loads.BeginUpdate();
        RestoreZoom();
        RestoreScrollBar();
        Chart_Loads.EndUpdate();
    }

    /// <summary>
    /// The manager is built from the current Loads, so it is rebuilt on every data change. The old
    /// one unregisters its events first, so stale handlers do not stay attached to the chart.
    /// </summary>
    private void CreateToolTipManager()
    {
        if (_toolTipManager != null)
        {
            _toolTipManager.UnregistEvents();
            _toolTipManager = null;
        }

        _toolTipManager = new LoadToolTipManager(Chart_Loads, Loads) { LoadToolTipTemplate = LoadToolTipTemplate };
    }

    private void InitZoom()
    {
        // MinScale and Scale of 1.0 on the Y axis keep every row visible and stop vertical zoom.
        Chart_Loads.View.AxisY.MinScale = 1.0;
        Chart_Loads.View.AxisY.Scale = 1.0;
        Chart_Loads.View.AxisY.Value = 0.5;
        Chart_Loads.View.AxisX.MinScale = MinSliderValue;
    }

    /// <summary>
    /// When a chart action ends, the cursor goes back to the arrow, and the scrollbar and slider
    /// are synced to whatever X scale the action left.
    /// </summary>
    private void OnActionLeave(object sender, EventArgs e)
    {
        Chart_Loads.BeginUpdate();
        Chart_Loads.Cursor = Cursors.Arrow;
        RestoreScrollBar();
        RestoreSlider();
        Chart_Loads.EndUpdate();
    }

    private void OnActionsEnter(object sender, EventArgs e)
    {
        switch (sender)
        {
            case ScaleAction:
                Chart_Loads.Cursor = Cursors.SizeWE;
                return;
            case TranslateAction:
                Chart_Loads.Cursor = Cursors.SizeAll;
                return;
            default:
                Chart_Loads.Cursor = Cursors.Hand;
                return;
        }
    }

    private static void OnLoadsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as LoadsChart)?.UpdateDataSeries();
    }

    private static void OnShowZoomSliderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is LoadsChart loadsChart)
        {
            loadsChart.ZoomSliderStackPanel.Visibility =
                e.NewValue.Equals(true) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Removing before adding keeps exactly one subscription of each handler. This covers the
    /// subscriptions made in the constructor and repeated Loaded/Unloaded cycles alike.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Chart_Loads.ActionEnter -= OnActionsEnter;
        Chart_Loads.ActionLeave -= OnActionLeave;
        Unloaded -= OnUnloaded;
        Chart_Loads.ActionEnter += OnActionsEnter;
        Chart_Loads.ActionLeave += OnActionLeave;
        Unloaded += OnUnloaded;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Chart_Loads.ActionEnter -= OnActionsEnter;
        Chart_Loads.ActionLeave -= OnActionLeave;
        Unloaded -= OnUnloaded;
    }

    private void RestoreScrollBar()
    {
        double scale = Chart_Loads.View.AxisX.Scale;
        // The scrollbar is shown only while zoomed in (scale below 1.0). At full scale it is
        // hidden.
        Chart_Loads.View.AxisX.ScrollBar.Visibility = scale < 1.0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void RestoreSlider()
    {
        // If the slider is not loaded yet, the method returns. It writes the slider value only
        // when it differs from the axis scale.
        if (!Chart_Slider.IsLoaded)
        {
            return;
        }

        double scale = Chart_Loads.View.AxisX.Scale;
        if (Math.Abs(Chart_Slider.Value - scale) > double.Epsilon)
        {
            Chart_Slider.Value = scale;
        }
    }

    /// <summary>
    /// The defaults reset to full scale with the view centred. A scale below MinSliderValue, such
    /// as 0.05, is ignored and leaves both the axis and the slider unchanged.
    /// </summary>
    private void RestoreZoom(double scale = 1.0, double scroll = 0.5)
    {
        if (scale < MinSliderValue)
        {
            return;
        }

        Chart_Loads.View.AxisX.Scale = scale;
        Chart_Loads.View.AxisX.Value = scroll;

        RestoreSlider();
    }

    private void SetColors(IEnumerable<string> types)
    {
        List<Brush> brushes = [];

        // The fixed seed means types with no brush resource get the same fallback colours, in the
        // same order, on every rebuild. Next(255) yields components from 0 to 254.
        var randomColors = new Random(123456);
        foreach (string type in types)
        {
            var brush = TryFindResource(type) as Brush;

            if (brush is null)
            {
                brush = new SolidColorBrush(
                    Color.FromRgb((byte)randomColors.Next(255), (byte)randomColors.Next(255),
                        (byte)randomColors.Next(255)));
            }

            brushes.Add(brush);
        }

        Chart_Loads.CustomPalette = brushes.ToArray();
    }

    private void SetDataSeries()
    {
        // GroupBy yields groups in the order each LoadType first appears. For example, loads
        // A(0,5), B(2,3), A(7,9) give series A with low [0,7] and high [5,9], then series B with
        // low [2] and high [3].
        var groups = Loads.GroupBy(item => item.LoadType);

        foreach (var loadGroup in groups)
        {
            Collection<DataSeries> children = Chart_Loads.Data.Children;
            var dataSeries = new HighLowSeries
            {
                Label = loadGroup.Key,
                HighValues = new DoubleCollection(loadGroup.Select(item => item.End)),
                LowValues = new DoubleCollection(loadGroup.Select(item => item.Start)),
                SymbolSize = new Size(20, 20)
            };
            children.Add(dataSeries);
        }
    }

    private void SetYAxisLabel()
    {
        // DistinctBy keeps the first load of each LoadType in first-appearance order, the same
        // order as the series. Item names, series and palette brushes therefore line up by index.
        var datas = Loads.DistinctBy(load => load.LoadType).ToList();
        Chart_Loads.Data.ItemNames = datas.Select(item => item.HeaderText);
        var loadTypes = datas.Select(item => item.LoadType);
        SetColors(loadTypes);
    }

    private void Slider_Chart_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        if (sender is not Slider slider || !slider.IsLoaded)
        {
            return;
        }

        Chart_Loads.BeginUpdate();
        RestoreZoom(e.NewValue);
        RestoreScrollBar();
        Chart_Loads.EndUpdate();
    }

    /// <summary>
    /// A null Loads leaves the current chart untouched. Otherwise the old series are cleared before
    /// rebuilding, so series are not duplicated.
    /// </summary>
    private void UpdateDataSeries()
    {
        if (Loads == null)
        {
            return;
        }

        Chart_Loads.BeginUpdate();
        Chart_Loads.Data.Children.Clear();
        SetDataSeries();
        SetYAxisLabel();
        CreateToolTipManager();
        Chart_Loads.EndUpdate();
    }
}
