/*
 * Edits a Pfhd value as a bounded numeric option. Field information supplies the minimum and
 * maximum, the current value is clamped into that range, and a step size is derived from the
 * value's order of magnitude. UpdateDescription builds a hint text from the SIL or PL option
 * passed as sender. ResetValue returns the value to the maximum or the minimum, depending on
 * isMaxDefault.
 */
using System;
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using FieldInformation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.FieldInformation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

[DebuggerDisplay("{Value.Value}")]
internal class PfhdOptionViewModel : OptionViewModel
{
    private readonly ITranslatorFactory _translator;

    private readonly bool _isMaxDefault;

    private Pfhd _maximum;

    private Pfhd _minimum;

    private double _stepSize;

    private Pfhd _value;

    private string _description;

    public PfhdOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator, bool isMaxDefault)
        : base(headerTextId, field, translator)
    {
        _isMaxDefault = isMaxDefault;
        _translator = translator;
    }

    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            OnPropertyChanged();
        }
    }

    public void UpdateDescription(OptionViewModel sender)
    {
        // The template is formatted with the level text as {0} and the limit as {1}. An empty
        // level or an empty template yields an empty description.
        var descriptionTemplate = _translator.ForText("SafetyEvaluation.SafetyValues.Description.Pfh").Text;
        string levelStr = string.Empty;
        double limit = double.NaN;

        // A SilOption is checked first. A sender of any other type, or one whose selection is
        // None, leaves the level text empty.
        if (sender is SilOption silOption && silOption.SelectedValue.Value != Business.Model.SafetyIntegrityLevel.None)
        {
            limit = PfhdLimits.SilMaxLimits[silOption.SelectedValue.Value];
            levelStr = silOption.SelectedValue.Text.Text;
        }
        else if (sender is PlOption plOption && plOption.SelectedValue.Value != Business.Model.PerformanceLevel.None)
        {
            limit = PfhdLimits.PlMaxLimits[plOption.SelectedValue.Value];
            levelStr = plOption.SelectedValue.Text.Text;
        }

        Description = !string.IsNullOrEmpty(levelStr) && !string.IsNullOrEmpty(descriptionTemplate) ? string.Format(descriptionTemplate, levelStr, limit) : string.Empty;
    }

    public Pfhd Maximum
    {
        get => _maximum;
        set
        {
            if (_maximum.Equals(value))
            {
                return;
            }

            _maximum = value;
            OnPropertyChanged();
        }
    }

    public Pfhd Minimum
    {
        get => _minimum;
        set
        {
            if (_minimum.Equals(value))
            {
                return;
            }

            _minimum = value;
            OnPropertyChanged();
        }
    }

    public double StepSize
    {
        get => _stepSize;
        set
        {
            if (_stepSize.Equals(value))
            {
                return;
            }

            _stepSize = value;
            OnPropertyChanged();
        }
    }

    public Pfhd Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
            {
                return;
            }

            _value = value;
            OnPropertyChanged();
            RaiseValueChanged();
        }
    }

    private double CalculateStepSize()
    {
        // Worked example: a value of 3e-7 gives a log10 of about -6.52, which rounds up to -6, so
        // the step is 10^-8 unless Minimum is larger. The step is two decades below the value's
        // upper power of ten.
        double pow = Math.Ceiling(Math.Log(Value.Value, 10));
        return Math.Max(Math.Pow(10, pow - 2), Minimum.Value);
    }

    protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
    {
        var numberFieldInformation = fieldInfo as NumberFieldInformation;

        Minimum = new Pfhd(numberFieldInformation.Min);
        Maximum = new Pfhd(numberFieldInformation.Max);

        // A zero value is replaced by Maximum here rather than being clamped up to Minimum below.
        if (_isMaxDefault && Value.Value == 0)
        {
            Value = Maximum;
        }

        // Minimum and Maximum are assigned first so the clamp uses the new bounds. For example,
        // with bounds 1e-9 and 1e-6, a value of 5e-6 becomes 1e-6 and raises ValueChanged.
        Value = PfhdMath.Min(Maximum, PfhdMath.Max(Minimum, Value));

        StepSize = CalculateStepSize();
    }

    public override void ResetValue()
    {
        Value = _isMaxDefault ? Maximum : Minimum;
        StepSize = 1;
    }
}
