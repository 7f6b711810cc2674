namespace Cyravex.Base.Services;

/// <summary>
/// Kinds of option values.
/// </summary>
public enum OptionValueTypes
{
    OptionList,
    ArticleOption,
    GraphicArea,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Article,
    Graphic,
    List
}
