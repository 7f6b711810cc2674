/*
 * Presents one selection option to the filter view and writes the user's choice into the option's
 * "Value" property. Min, Max, StepSize and DecimalPlace come from spinner options, ImagePath from
 * boolean options, and OptionValues from list options, built once with translated texts and
 * per-value preview counts. Setting Value goes through UpdateOption, which normalizes input by
 * option kind. Only when that reports a change are Value and OptionChanged raised, so a parent can
 * recompute results. Preview counts come from a caller-supplied function, and Refresh clears the
 * cached count and recomputes each list value's count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class FilterOptionViewModel : ViewModelBase
{
    private readonly string _idPrefix;
    private readonly SelectionOption _option;
    private readonly IConfiguration _configuration;
    /// <summary>
    /// When this is null, both the option-level and the per-value preview counts are null.
    /// </summary>
    private readonly Func<SelectionOption, int> _previewResultCount;
    /// <summary>
    /// Filled on the first PreviewCount read and cleared by Refresh.
    /// </summary>
    private int? _cachedPreviewCount;
    /// <summary>
    /// Built lazily by OptionValues for list options only.
    /// </summary>
    private ObservableCollection<FilterOptionValueViewModel> _optionValues;

    public FilterOptionViewModel(SelectionOption option, SelectionCategory category, Func<SelectionOption, int> previewResultCount = null, string idPrefix = null)
    {
        ArgumentNullException.ThrowIfNull(option);
        ArgumentNullException.ThrowIfNull(category);

        Category = category;
        _option = option;
        _previewResultCount = previewResultCount;
        _idPrefix = idPrefix;
        _configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
    }

    public SelectionCategory Category { get; private set; }

    public int DecimalPlace => (_option as SpinnerOption)?.DecimalPlace ?? 0;

    public string ImagePath
    {
        get
        {
            if (Option is not BooleanOption boolOption || string.IsNullOrEmpty(boolOption.ImagePath))
            {
                return null;
            }

            var productService = ServiceLocator.Current.TryGetInstance<IProductService>();

            return productService?.GetImagePath(_configuration.DataFolderPath, boolOption.ImagePath);
        }
    }

    /// <summary>
    /// Returns 0 when the option is not a spinner or the text fails to parse in the current
    /// culture; for example, Max "abc" gives 0. Min and StepSize follow the same rule.
    /// </summary>
    public double Max => double.TryParse((_option as SpinnerOption)?.Max, out var value) ? value : 0;

    public double Min => double.TryParse((_option as SpinnerOption)?.Min, out var value) ? value : 0;

    public SelectionOption Option => _option;

    public ObservableCollection<FilterOptionValueViewModel> OptionValues
    {
        get
        {
            // Non-list options get a new empty collection on every read, so nothing added to it is
            // kept.
            if (_option is not ListOption listOption)
            {
                return new ObservableCollection<FilterOptionValueViewModel>();
            }

            if (_optionValues != null)
            {
                return _optionValues;
            }

            _optionValues = new ObservableCollection<FilterOptionValueViewModel>();

            var textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();

            listOption.ValueList.ToList().ForEach(optionValue =>
            {
                // With a prefix, the display key is replaced by the text found under prefix plus
                // key, while the stored value stays. For example, prefix "F_" and key "Red" look
                // up "F_Red".
                if (!string.IsNullOrEmpty(_idPrefix))
                {
                    string translatedDescription = textProvider.GetText(_idPrefix + optionValue.Key);
                    optionValue = new KeyValuePair<string, object>(translatedDescription, optionValue.Value);
                }

                _optionValues.Add(new FilterOptionValueViewModel(optionValue));
            });

            // Counts are computed only after every value is added, and each count temporarily
            // changes the option's value.
            _optionValues.ForEach(optionValue => optionValue.PreviewCount =
                GetOptionValuePreviewCount(_option, optionValue.OptionValue));

            return _optionValues;
        }
    }

    public int? PreviewCount
    {
        get
        {
            if (_previewResultCount == null)
            {
                return null;
            }

            // List options report 0 here, and their per-value counts live on OptionValues.
            if (_option is ListOption)
            {
                return 0;
            }

            // The count function runs at most once until Refresh clears the cache.
            _cachedPreviewCount ??= _previewResultCount(_option);

            return _cachedPreviewCount;
        }
    }

    public string SelectionTypeId => _idPrefix + _option.SelectionTypeId;

    public double StepSize => double.TryParse((_option as SpinnerOption)?.StepSize, out var value) ? value : 0;

    public object Value
    {
        get
        {
            var value = _option?.GetProperty("Value");
            if (_option is ListOption)
            {
                // For list options the getter returns the matching value item rather than the raw
                // value, which is why UpdateOption accepts a FilterOptionValueViewModel. If
                // nothing matches, the result is null.
                return OptionValues.FirstOrDefault(optionValue => optionValue.Value.Equals(value));
            }

            return value;
        }
        set
        {
            object oldOptionValue = _option?.GetProperty("Value");

            // Setting null over null, or a value equal to the stored one, returns without any
            // notification.
            if (value == null && oldOptionValue == null)
            {
                return;
            }

            if (oldOptionValue != null && oldOptionValue.Equals(value))
            {
                return;
            }

            // A false result, for example from unparsable spinner text, suppresses both the
            // property notification and OptionChanged.
            if (!UpdateOption(value))
            {
                return;
            }

            OnPropertyChanged(nameof(Value));
            OptionChanged?.Invoke(this);
        }
    }

    public event Action<FilterOptionViewModel> OptionChanged;

    public override void Dispose()
    {
        base.Dispose();

        Category = null;

        // Reading OptionValues here builds the list first if it was never read.
        OptionValues.ForEach(value => value.Dispose());
        OptionValues.Clear();
    }

    /// <summary>
    /// Sets the list option to the given entry, asks the count function, then restores the old
    /// value. If there was no old value, it removes the Value property so the option is unselected
    /// again. Non-list nodes throw.
    /// </summary>
    private int? GetOptionValuePreviewCount(SelectionNode node, KeyValuePair<string, object> optionValue)
    {
        if (node is not ListOption listOption)
        {
            throw new ArgumentException("Parameter node is not type 'ListOption'");
        }

        if (_previewResultCount == null)
        {
            return null;
        }

        string listOptionOldValue = listOption.Value;
        listOption.Value = optionValue.Value.ToString();
        int result = _previewResultCount(listOption);

        // An empty old value means the option was unselected, so the property is removed instead
        // of written back as empty.
        if (string.IsNullOrEmpty(listOptionOldValue))
        {
            if (node.ContainsKey("Value"))
            {
                node.RemoveProperty("Value");
            }
        }
        else
        {
            listOption.Value = listOptionOldValue;
        }

        return result;
    }

    public override void Refresh()
    {
        base.Refresh();

        // The next PreviewCount read then calls the count function again.
        _cachedPreviewCount = null;

        OnPropertyChanged(nameof(PreviewCount));

        OptionValues.ForEach(value =>
            value.PreviewCount = GetOptionValuePreviewCount(_option, value.OptionValue));
    }

    /// <summary>
    /// Clears the stored value and notifies Value but does not raise OptionChanged, so callers
    /// recompute afterwards, as PluginFilterViewModel does.
    /// </summary>
    internal void ResetOption()
    {
        _option?.RemoveProperty("Value");

        _option?.TryRemove("Value");

        OnPropertyChanged(nameof(Value));
    }

    private bool UpdateOption(object newOptionValue)
    {
        if (null == _option)
        {
            return false;
        }

        if (_option is SpinnerOption)
        {
            // Parsing uses the current culture and storing uses the invariant culture. Under a
            // German culture, for example, "2,5" is stored as "2.5".
            if (!double.TryParse(newOptionValue?.ToString(), out double value))
            {
                return false;
            }

            if (double.IsNaN(value))
            {
                return false;
            }

            string newValue = value.ToString(CultureInfo.InvariantCulture);

            // The same formatted text counts as no change.
            if (_option?.GetProperty("Value")?.ToString() == newValue)
            {
                return false;
            }

            _option?.SetProperty("Value", newValue);

            return true;
        }

        // Non-spinner options are cleared first, so a null input leaves the option cleared, with
        // Value already notified by ResetOption and OptionChanged not raised.
        ResetOption();

        if (newOptionValue == null)
        {
            return false;
        }

        // Boolean options store the input text for true and null for false; for example, "True" is
        // stored and "False" clears the value.
        if (_option is BooleanOption && bool.TryParse(newOptionValue.ToString(), out var useValue))
        {
            _option?.SetProperty("Value", useValue ? newOptionValue.ToString() : null);

            return true;
        }

        // A value item chosen from OptionValues stores its underlying value, and any other input
        // stores its text.
        if (newOptionValue is FilterOptionValueViewModel optionValueViewModel)
        {
            _option?.SetProperty("Value", optionValueViewModel.Value);
        }
        else
        {
            _option?.SetProperty("Value", newOptionValue.ToString());
        }

        return true;
    }
}
