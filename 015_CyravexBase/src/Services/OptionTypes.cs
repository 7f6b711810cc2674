namespace Cyravex.Base.Services;

/// <summary>
/// Explicit numbers keep option type values stable.
/// </summary>
public enum OptionTypes
{
    OptionList = 0,
    ArticleOption = 1,
    OptionNumber = 2,
    OptionText = 3,
    OptionBool = 4,
    OptionHeader = 5,
    OptionGraphic = 6,
    OptionInformation = 7,
    OptionStubGraphic = 8,

    // The names 016's configuration wizard uses for the same option kinds (another version of this enum).
    Article = ArticleOption,
    List = OptionList,
    Bool = OptionBool,
    Number = OptionNumber,
    Text = OptionText,
    StubGraphic = OptionStubGraphic,
    Header = OptionHeader,
    Graphic = OptionGraphic,
    Information = OptionInformation,
    ListSelection = OptionList,
    ArticleSelection = ArticleOption,
    GraphicSelection = OptionGraphic,
    IconSelection = OptionGraphic,
    Numeric = OptionNumber
}
