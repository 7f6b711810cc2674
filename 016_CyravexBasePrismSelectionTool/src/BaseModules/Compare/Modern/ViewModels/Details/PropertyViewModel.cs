/*
 * View model for one compared property. It carries a key, localized text, indentation, header and
 * top-20 flags and a value with unit, and formats that value for display. Child properties live in
 * Properties. The tree-row constructor copies the row's descriptive fields but not its values or
 * children, so Value must be set separately.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;

using System;

[DebuggerDisplay("Key={Key}, Value={Value}, Properties-Count={Properties.Count}, Usage={_structureObject?.Usage}")]
public class PropertyViewModel : ViewModelBase
{
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IEnumerable<PropertyViewModel> _collectedProperties = new List<PropertyViewModel>();

    public ObservableCollection<PropertyViewModel> Properties { get; } = new ObservableCollection<PropertyViewModel>();

    /// <summary>
    /// Every construction path, including Copy, resolves the product and locale services here.
    /// </summary>
    private PropertyViewModel()
    {
        _productService = ServiceLocator.Current.GetInstance<IProductService>();
        _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
    }

    public PropertyViewModel(string key, ValueWithUnit value) : this()
    {
        Key = key;
        Value = value;
    }

    public PropertyViewModel(ICompareTreeRow compareTreeRow, int indentation) : this()
    {
        Indentation = indentation;
        IsHeaderType = compareTreeRow.IsHeader;
        IsTop20 = compareTreeRow.IsTop20Property;
        Key = compareTreeRow.Id;
        Text = compareTreeRow.LocalizedText;
        NumericRangeItemKeys = compareTreeRow.NumericRangeItems;
    }

    public string DisplayValue
    {
        get
        {
            // When collected properties exist, their display values are joined with "; " in place
            // of this property's own value.
            if (_collectedProperties.Any())
                return string.Join("; ", _collectedProperties.Select(prop => prop.DisplayValue));
            if (null == Value) return string.Empty;
            // Number, string and bool units get no suffix; any other unit adds a space and its
            // symbol, so a unit with symbol V yields the formatted number followed by " V".
            var unitAbbreviation = Value.Unit switch
            {
                _ when Value.Unit == Unit.Number => string.Empty,
                _ when Value.Unit == Unit.String => string.Empty,
                _ when Value.Unit == Unit.Bool => string.Empty,
                _ => " " + Value.Unit.Symbol,
            };
            var unitValue = Value.AsUnit(Value.Unit).AsDisplayValue(_localeAppComponent.CurrentCulture, false);
            var singleDisplayValue = unitValue + unitAbbreviation;
            // The composed text goes through GetIdText for the current culture before it is shown.
            return _productService.GetIdText(singleDisplayValue, _localeAppComponent.CurrentCulture, true);
        }
    }

    public int Indentation { get; set; }

    public bool IsHeaderType { get; init; }

    public bool IsTop20 { get; init; }

    public string Key { get; init; }

    public IEnumerable<string> NumericRangeItemKeys { get; set; }

    public string Text { get; private init; }

    public ValueWithUnit Value { get; set; }

    /// <summary>
    /// Copies the value and display fields into a new instance; child Properties are not copied, so
    /// the copy starts with none.
    /// </summary>
    public PropertyViewModel Copy()
    {
        return new PropertyViewModel
        {
            Value = Value,
            Key = Key,
            NumericRangeItemKeys = NumericRangeItemKeys,

            Indentation = Indentation,
            IsHeaderType = IsHeaderType,
            IsTop20 = IsTop20,
            Text = Text,
        };
    }
}
