namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

/// <summary>
/// Presentation styles for text options; they are passed to TextOptionViewModel through the
/// attribute.
/// </summary>
public enum OptionStringDisplayTypes
{
    MlfbComboBox,
    IpcMlfbComboBox,
    /// <summary>
    /// The nullable variants allow an empty selection.
    /// </summary>
    NullableMlfbComboBox,
    DynamicNullableMlfbComboBox,
    MlfbRadioButtonList,
    ProgramTextComboBox,
    ProgramCheckBox,
    NullableProgramTextComboBox,
    ProgramTextRadioButtonList,
    IpAddress,
    SingleMlfb,
    ArticleName,
    SingleProgramText,
    LinkProgramText,
    InformationDisclaimer,
    MultipleProgramTexts,
    /// <summary>
    /// Free text input, limited by MaxLength when that is positive.
    /// </summary>
    ManualTextInput,
    MultipleProgramTextComboBox,
    SingleText,
    SingleArticleInfo,
    ImageList,
    DoubleComboBox,
    BackgroundImageRadioButton,
    ArticleSelectionButton,
    ArticleDetailDisplay,
    SelectableArticleDetailDisplay,
    Error,
    ArticleChoice,
    AddArticleList,
    GhostObjectList,

    // The names 016's option view models use (another version of these display types): same display where one exists.
    Select,
    Name,
    Code,
    Connection,
    OptionalString,
    Product,
    Hidden,
    Button,
    Image,
    PopupItemsWithList,
    UneditableTextbox,
    ComboBoxStatic,
    ErrorMessage = Error,
    Mlfb = SingleMlfb,
    Text = SingleText,
    TextBlock = SingleText,
    ComboBox = ProgramTextComboBox,
    Images = ImageList
}
