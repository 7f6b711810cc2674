/*
 * Exposes one yes/no option as a bindable Value, with a translated content text beside the header
 * text. It passes false to the base and is reset to false.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

public class BooleanOptionViewModel : OptionViewModel
{
    public BooleanOptionViewModel(string headerTextId, string contentTextId, CalculationField field,
        ITranslatorFactory translator) : base(headerTextId, field, translator, false)
    {
        Content = translator.ForText(contentTextId);
    }

    public IProgramText Content { get; }

    private bool _value;

    public bool Value
    {
        get => _value;
        set
        {
            // Setting the current value again returns early, so neither change notification fires.
            if (Equals(_value, value))
            {
                return;
            }

            _value = value;
            OnPropertyChanged();
            RaiseValueChanged();
        }
    }

    /// <summary>
    /// Field information updates leave this option unchanged.
    /// </summary>
    protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
    {
    }

    public override void ResetValue()
    {
        // Goes through the setter, so notifications fire only when the value was true.
        Value = false;
    }
}
