/*
 * Presents a fixed list of enum choices as one selectable option. The constructor copies the
 * supplied entries into an observable collection and preselects the entry whose value equals the
 * default, falling back to the first entry. Setting SelectedValue to an entry with a different
 * enum value raises both a property change and the base ValueChanged event. ResetValue reapplies
 * the same preselection rule through that setter. Field information from the base Update only
 * toggles visibility here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using FieldInformation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.FieldInformation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

[DebuggerDisplay("{SelectedValue}")]
internal class ListOptionViewModel<TEnum> : OptionViewModel
    where TEnum : struct
{
    private readonly TEnum _defaultValue;

    private ObservableCollection<EnumOptionValueViewModel<TEnum>> _availableValues;

    private EnumOptionValueViewModel<TEnum> _selectedValue;

    public ListOptionViewModel(
        string headerTextId,
        IEnumerable<EnumOptionValueViewModel<TEnum>> values,
        CalculationField field,
        ITranslatorFactory translator,
        TEnum defaultValue = default)
        : base(headerTextId, field, translator)
    {
        _defaultValue = defaultValue;
        _availableValues = new ObservableCollection<EnumOptionValueViewModel<TEnum>>(values);
        // The values sequence is enumerated here, once. With an empty sequence both lookups yield
        // null, so SelectedValue starts as null.
        _selectedValue = AvailableValues.FirstOrDefault(v => Equals(v.Value, _defaultValue)) ?? AvailableValues.FirstOrDefault();
    }

    public ObservableCollection<EnumOptionValueViewModel<TEnum>> AvailableValues
    {
        get => _availableValues;
        protected set
        {
            if (_availableValues == value)
            {
                return;
            }

            _availableValues = value;
            OnPropertyChanged();
        }
    }

    public virtual EnumOptionValueViewModel<TEnum> SelectedValue
    {
        get => _selectedValue;
        set
        {
            // Compares enum values rather than entry objects. Two null entries count as equal, and
            // a different entry carrying the same value is ignored, so no event fires.
            if (_selectedValue?.Value == null && value?.Value == null || _selectedValue?.Value.Equals(value?.Value) == true)
            {
                return;
            }

            _selectedValue = value;
            OnPropertyChanged();
            RaiseValueChanged();
        }
    }

    protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
    {
    }

    public override void ResetValue()
    {
        SelectedValue = AvailableValues.FirstOrDefault(v => Equals(v.Value, _defaultValue)) ?? AvailableValues.FirstOrDefault();
    }
}
