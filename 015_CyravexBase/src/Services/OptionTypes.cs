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
    OptionStubGraphic = 8
}
