/*
 * Holds a free-text value for a calculation field. Field information only affects visibility
 * through the base class, and assigning a different string raises both a property change and
 * ValueChanged. ResetValue sets the value to null, which raises events only if the text was not
 * already null.
 */
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using FieldInformation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.FieldInformation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

[DebuggerDisplay("{Value}")]
public class StringOptionViewModel : OptionViewModel
{
    private string _value;

    public StringOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator)
        : base(headerTextId, field, translator)
    {
    }

    public string Value
    {
        get => _value;
        set
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            OnPropertyChanged();
            RaiseValueChanged();
        }
    }

    protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
    {
    }

    public override void ResetValue()
    {
        Value = null;
    }
}
