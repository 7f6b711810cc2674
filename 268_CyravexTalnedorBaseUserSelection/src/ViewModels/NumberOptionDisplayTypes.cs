namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

/// <summary>
/// Presentation styles for integer options.
/// </summary>
public enum NumberOptionDisplayTypes
{
    Short,
    Long,
    ReadOnly,
    /// <summary>
    /// The input fills the available width.
    /// </summary>
    Stretch,
    ShortModern,

    // The names 016's option view models use.
    Increments,
    Buttons,
    IntegerWithUnitInBracket,
    IntegerBox,
    Default = Short
}
