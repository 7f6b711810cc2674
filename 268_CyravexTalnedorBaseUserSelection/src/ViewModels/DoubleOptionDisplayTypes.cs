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
    DoubleBox,

    // The names 269's configurator pages give their options (other versions of these display types);
    // a case variant of a name stands for that name.
    All = DoubleBox + 1,
    DecimalRange,
    Generic,
    Graphic,
    MillimetersWithUnit,
    Normal,
    SlimRange,
    TextBox,
    Value,
    ValueOnly
}
