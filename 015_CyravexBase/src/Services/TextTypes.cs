namespace Cyravex.Base.Services;

public enum TextTypes
{
    Text,
    Description,
    /// <summary>
    /// Application is fixed at 3; the following members count on from there.
    /// </summary>
    Application = 3,
    Technical,
    SummaryText,
    Value,
    BasicEquipment,
    TechnicalValue,

    // The long text of an accessory type (016 AccessoryTypeService).
    LongText,

    // Text kinds 016 asks for (another version of this enum).
    Id,
    Name,
    TextId,
    ArticleText,
    TechnicalText,
    StateText,

    // Text kinds the IPC configurator (269) names; its text ids end in the kind's name.
    LongName,
    ShortName,
    Label,
    ProductTypeDescription,
    OptionListText,
    Eisbt2Code
}
