/*
 * Base for every option in the safety-values view: it holds the translated header, the visibility
 * and enabled state, and a ValueChanged event that subclasses fire through RaiseValueChanged.
 * Update picks the field information matching this option's field and read-only flag. A match
 * makes the option visible and is handed to the subclass hook OnFieldInfoChanged, while no match
 * hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using FieldInformation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields.FieldInformation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

public abstract class OptionViewModel : ViewModelBase
{
    private readonly CalculationField _field;

    private readonly string _headerTextId;

    private readonly bool _readOnly;

    private bool _isEnabled = true;

    private bool _isVisible;

    /// <summary>
    /// The read-only flag is only used as a filter in Update, so an option built with readOnly true
    /// responds there only to field information marked read-only.
    /// </summary>
    protected OptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator, bool readOnly = false)
    {
        _field = field;
        _readOnly = readOnly;
        _headerTextId = headerTextId;
        Header = translator.ForText(headerTextId);
    }

    public virtual string AutomationId => _headerTextId;

    public IProgramText Header { get; }

    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            if (_isEnabled == value)
            {
                return;
            }

            _isEnabled = value;
            OnPropertyChanged();
        }
    }

    public virtual bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value)
            {
                return;
            }

            _isVisible = value;
            OnPropertyChanged();
        }
    }

    protected abstract void OnFieldInfoChanged(FieldInformation fieldInfo);

    protected void RaiseValueChanged()
    {
        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Update(IEnumerable<FieldInformation> fieldInfos)
    {
        // A null sequence leaves visibility and values untouched, unlike an empty sequence, which
        // hides the option.
        if (fieldInfos == null)
        {
            return;
        }

        // With several matching entries only the first is used.
        var fieldInfo = fieldInfos.FirstOrDefault(f => f.Field == _field && f.ReadOnly == _readOnly);
        Update(fieldInfo);
    }

    private void Update(FieldInformation fieldInfo)
    {
        IsVisible = fieldInfo != null;
        if (fieldInfo != null)
        {
            OnFieldInfoChanged(fieldInfo);
        }
    }

    public void UpdateIgnoringReadOnly(IEnumerable<FieldInformation> fieldInfos)
    {
        // Matches on the field alone, so the option reacts to read-only and editable field
        // information alike.
        var fieldInfo = fieldInfos.FirstOrDefault(f => f.Field == _field);
        Update(fieldInfo);
    }

    public abstract void ResetValue();

    public event EventHandler ValueChanged;
}
