namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

/// <summary>
/// Presentation styles for double-valued options.
/// </summary>
public enum DoubleOptionDisplayTypes
{
    Short,
    ShortModern,
    /// <summary>
    /// The value is displayed but cannot be edited.
    /// </summary>
    ReadOnly,

    // The names 016's option view models use.
    DoubleWithUnitInBrackets,
    DoubleBox
}
