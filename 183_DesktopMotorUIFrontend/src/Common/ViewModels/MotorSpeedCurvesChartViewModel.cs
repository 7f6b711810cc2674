/*
 * Holds the curves and the axis label ids for a chart plotted over speed. The labels are fixed at
 * construction. The curve collection exists only between Initialize and Deinitialize, and
 * UpdateCurves replaces its contents.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public class MotorSpeedCurvesChartViewModel : BindableBase, IViewModel
{
    private ObservableCollection<PointSeries> _speedCurves;

    /// <summary>
    /// The label arguments are stored as given; the view resolves them to text.
    /// </summary>
    public MotorSpeedCurvesChartViewModel(string chartTooltipId, string xAxisName, string xAxisUnit, string yAxisName, string yAxisUnit)
    {
        ChartTooltipId = chartTooltipId;
        XAxisName = xAxisName;
        XAxisUnit = xAxisUnit;
        YAxisName = yAxisName;
        YAxisUnit = yAxisUnit;
    }

    public string ChartTooltipId { get; }

    public string XAxisName { get; }
    public string XAxisUnit { get; }
    public string YAxisName { get; }
    public string YAxisUnit { get; }

    public ObservableCollection<PointSeries> SpeedCurves
    {
        get => _speedCurves;
        private set => SetProperty(ref _speedCurves, value);
    }

    public void Initialize()
    {
        SpeedCurves = new ObservableCollection<PointSeries>();
    }

    /// <summary>
    /// Dropping the collection means that UpdateCurves throws until Initialize runs again.
    /// </summary>
    public void Deinitialize()
    {
        SpeedCurves = null;
    }

    /// <summary>
    /// The chart is cleared first, so a null list leaves an empty chart rather than stale curves.
    /// The collection instance is kept, so bound views see item changes rather than a new property
    /// value.
    /// </summary>
    public void UpdateCurves(List<PointSeries> motorSeries)
    {
        SpeedCurves.Clear();

        if (motorSeries == null)
        {
            return;
        }

        foreach (var singleMotorSeries in motorSeries)
        {
            SpeedCurves.Add(singleMotorSeries);
        }
    }
}
