/*
 * Presents an EnumOption<TEnum> as a list of localized choices. AvailableValues creates a new
 * wrapper for every raw value on each read. Value translates between a wrapper and the option's
 * stored raw value by equality, which is why the getter returns a fresh instance on each call
 * rather than one held in the list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal class EnumOptionViewModel<TEnum> : ViewModelBase where TEnum : struct
{
    private readonly ILocalizationService _localizationService;
    private readonly EnumOption<TEnum> _option;
    private readonly string _textIdPrefix;

    public EnumOptionViewModel(EnumOption<TEnum> option, string textIdPrefix, ILocalizationService localizationService)
    {
        _option = option;
        _textIdPrefix = textIdPrefix;
        _localizationService = localizationService;
    }

    public IEnumerable<EnumValueViewModel<TEnum>> AvailableValues =>
        _option.Values.Select(v => new EnumValueViewModel<TEnum>(v, _textIdPrefix, _localizationService));

    public string Header => _option.Header;

    public EnumValueViewModel<TEnum> Value
    {
        // Returns null when the stored value is not among the option's values.
        get => AvailableValues.FirstOrDefault(v => v.Value.Equals(_option.Value));
        set
        {
            // A null or unmatched wrapper matches nothing, so FirstOrDefault stores the default
            // value instead of throwing.
            _option.Value = _option.Values.FirstOrDefault(v => v.Equals(value?.Value));
            OnPropertyChanged();
        }
    }

    public bool Visible => _option.Visible;

    public void Update()
    {
        // Sends a change for all properties, so Value and Visible are reread after the option is
        // changed elsewhere.
        OnPropertyChanged((string)null);
    }
}
