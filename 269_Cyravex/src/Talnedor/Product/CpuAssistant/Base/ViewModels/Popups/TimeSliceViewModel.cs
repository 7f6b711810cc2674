/*
 * Turns one scheduled time slice into chart data. Start and duration are converted to milliseconds
 * and rounded to three decimals once, in the constructor. End is the start plus that rounded
 * duration. The slice's task type selects the chart header text and the sort index. Idle slices
 * get an empty header. Any task type other than the five listed throws ArgumentOutOfRangeException
 * when a header or tooltip is requested.
 */
using System;using Cyravex.SelectionTool.Business.Calculation.MotionControl;using Cyravex.Shared.Units;using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;using Cyravex.Text;using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
  internal class TimeSliceViewModel : ViewModelBase, ILoadData
  {
    private const int TimePrecision = 3;
    private readonly ITextProvider<string> _programTextProvider;
    private readonly ITimeSlice _timeSlice;
    private readonly Unit _displayUnit = Unit.MilliSecond;
    private readonly double _time;

    public TimeSliceViewModel(ITimeSlice timeSlice, ITextProvider<string> programTextProvider)
    {
      _timeSlice = timeSlice;
      _programTextProvider = programTextProvider;

      // Example: a duration of 0.0025 s becomes 2.5 ms; with a start of 1 ms, End is 3.5.
      _time = _timeSlice.Duration.AsUnit(_displayUnit).Round(TimePrecision, MidpointRounding.AwayFromZero).AsDouble();
      Start = _timeSlice.StartTime.AsUnit(_displayUnit).Round(TimePrecision, MidpointRounding.AwayFromZero).AsDouble();
    }

    public string LoadType => _timeSlice.TaskType;

    public string HeaderText => TypeToChartHeader(LoadType);

    public int Index => TimeSliceSortHelper.TypeToIndex(LoadType);

    public double End => Start + _time;

    public double Start { get; }

    /// <summary>
    /// Shows the duration with two decimals and the unit symbol, for example "header: 2.50 ms".
    /// </summary>
    public string ToolTipText => $"{TypeToChartHeader(LoadType)}: {_time:F2} {_displayUnit.Symbol}";

    private string TypeToChartHeader(string type)
    {
      return type switch
      {
        "MotionControl" => _programTextProvider.GetText("CpuAssistant.Loads.ChartHeader.MotionControl"),
        "Communication" => _programTextProvider.GetText("CpuAssistant.Loads.ChartHeader.Communication"),
        "Failsafe" => _programTextProvider.GetText("CpuAssistant.Loads.ChartHeader.Failsafe"),
        "CpuLoad" => _programTextProvider.GetText("CpuAssistant.Loads.ChartHeader.CpuLoad"),
        "Idle" => string.Empty,
        _ => throw new ArgumentOutOfRangeException("Unknown CycleType: " + type)
      };
    }
  }
}
