/*
 * Holds the curves and the axis label ids for a chart plotted over time with two y axes. Labels
 * are fixed at construction. The TimeCurves collection exists only between Initialize and
 * Deinitialize. UpdateCurves clears it and refills it from the given list, and other code also
 * reads it to build the next set of curves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public class MotorTimeCurvesChartViewModel : BindableBase, IViewModel
{
    private ObservableCollection<PointSeries> _timeCurves;

    /// <summary>
    /// y0 and y1 are the two value axes that share the time x axis. The ids are stored unchanged.
    /// </summary>
    public MotorTimeCurvesChartViewModel(string chartTooltipId, string xAxisName, string xAxisUnit, string y0AxisName, string y0AxisUnit, string y1AxisName, string y1AxisUnit)
    {
        ChartTooltipId = chartTooltipId;
        XAxisName = xAxisName;
        XAxisUnit = xAxisUnit;
        Y0AxisName = y0AxisName;
        Y0AxisUnit = y0AxisUnit;
        Y1AxisName = y1AxisName;
        Y1AxisUnit = y1AxisUnit;
    }

    public string ChartTooltipId { get; }

    public string XAxisName { get; }
    public string XAxisUnit { get; }
    public string Y0AxisName { get; }
    public string Y0AxisUnit { get; }
    public string Y1AxisName { get; }
    public string Y1AxisUnit { get; }

    public ObservableCollection<PointSeries> TimeCurves
    {
        get => _timeCurves;
        private set => SetProperty(ref _timeCurves, value);
    }

    public void Initialize()
    {
        TimeCurves = new ObservableCollection<PointSeries>();
    }

    public void Deinitialize()
    {
        // After this, TimeCurves is null, so UpdateCurves and any reader of TimeCurves fail until
        // Initialize runs again.
        TimeCurves = null;
    }

    /// <summary>
    /// The chart is cleared before the null check, so passing null leaves an empty chart. The same
    /// collection instance is refilled, so bindings to TimeCurves stay attached.
    /// </summary>
    public void UpdateCurves(List<PointSeries> motorSeries)
    {
        TimeCurves.Clear();

        if (motorSeries == null)
        {
            return;
        }

        foreach (var singleMotorSeries in motorSeries)
        {
            TimeCurves.Add(singleMotorSeries);
        }
    }
}
