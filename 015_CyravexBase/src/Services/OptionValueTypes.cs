namespace Cyravex.Base.Services;

/// <summary>
/// Kinds of option values.
/// </summary>
public enum OptionValueTypes
{
    OptionList,
    ArticleOption,
    GraphicArea
}
