/*
 * Wraps one entry of a list option, its display text and stored value, as a bindable item with a
 * selection flag and a preview count that both raise change notifications.
 */
using System.Collections.Generic;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class FilterOptionValueViewModel : ViewModelBase
{
    private int? _previewCount;
    private bool _isSelected;

    public FilterOptionValueViewModel(KeyValuePair<string, object> optionValue)
    {
        OptionValue = optionValue;
    }

    internal KeyValuePair<string, object> OptionValue { get; }

    public int? PreviewCount
    {
        get => _previewCount;
        set
        {
            _previewCount = value;
            RaisePropertyChanged(nameof(PreviewCount));
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Writing the same flag again raises nothing, whereas PreviewCount notifies on every
            // set.
            if (_isSelected == value)
            {
                return;
            }

            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    public string Text => OptionValue.Key;

    public object Value => OptionValue.Value;
}
