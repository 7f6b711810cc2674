// One member of an EnumOption as the option views show it (missing from the first commit).
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

/// <summary>
/// The label is the program text "prefix.Member", e.g. "Sinumerik.MotionControl.Layout.Horizontal".
/// </summary>
internal class EnumValueViewModel<TEnum> : EnumValueViewModel where TEnum : struct
{
    private readonly ILocalizationService _localizationService;
    private readonly string _textIdPrefix;

    public EnumValueViewModel(TEnum value, string textIdPrefix, ILocalizationService localizationService)
    {
        Value = value;
        _textIdPrefix = textIdPrefix;
        _localizationService = localizationService;
    }

    public TEnum Value { get; }

    public override string Label => _localizationService.GetProgramText($"{_textIdPrefix}.{Value}").Text;
}
