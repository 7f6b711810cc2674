/*
 * One labelled row of a load detail popup whose Value is filled from a load calculator result,
 * either awaited or read synchronously. In both paths a valid result is converted to the given
 * unit, or milliseconds when none is passed, rounded away from zero to the requested precision and
 * formatted for the given culture. An invalid result shows the fallback text instead. Setting
 * Value raises a property change, so a bound view picks up the late result.
 */
using System;using System.Globalization;using System.Threading.Tasks;using Cyravex.SelectionTool.Business.Calculation.MotionControl;using Cyravex.Shared.Units;using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
  internal class LoadItemViewModel : ViewModelBase, ILoadDetailItem
  {
    private object _value;

    public LoadItemViewModel(string title, string context)
    {
      LoadTitle = title;
      LoadContext = context;
    }

    public object AdditionalValues { get; set; }
    public string Description { get; set; }
    public string LoadContext { get; set; }
    public string LoadTitle { get; set; }

    public object Value
    {
      get => _value;
      set
      {
        _value = value;
        OnPropertyChanged(nameof(Value));
      }
    }

    public async Task SetValueFromTask(LoadCalculatorTaskWrapper<ValueWithUnit> valueTaskWrapper, string fallbackText, int precisionToDisplay, CultureInfo cultureForDisplay, Unit unit = null)
    {
      unit ??= Unit.MilliSecond;
      // Validity is checked only after the task has completed.
      var value = await valueTaskWrapper.Task;
      if (valueTaskWrapper.IsResultValid)
      {
        // Example: 1.235 ms at precision 2 rounds away from zero to 1.24 before culture
        // formatting.
        Value = value.AsUnit(unit).Round(precisionToDisplay, MidpointRounding.AwayFromZero).AsDisplayValue(cultureForDisplay, true);
      }
      else
      {
        Value = fallbackText;
      }
    }

    public void SetValueFromTaskBlocking(LoadCalculatorTaskWrapper<ValueWithUnit> valueTaskWrapper, string fallbackText, int precisionToDisplay, CultureInfo cultureForDisplay, Unit unit = null)
    {
      unit ??= Unit.MilliSecond;
      // Reads Result synchronously instead of awaiting, so the caller waits for the calculation on
      // its own thread.
      var value = valueTaskWrapper.Result;
      if (valueTaskWrapper.IsResultValid)
      {
        Value = value.AsUnit(unit).Round(precisionToDisplay, MidpointRounding.AwayFromZero).AsDisplayValue(cultureForDisplay, true);
      }
      else
      {
        Value = fallbackText;
      }
    }
  }
}
