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
    Default = Short,

    // The names 269's configurator pages give their options (other versions of these display types);
    // a case variant of a name stands for that name.
    Anzahl = IntegerBox + 1,
    BytesWithUnit,
    Entfernung,
    Infinite,
    IntegerRange,
    MillimetersWithUnit,
    NotEditable,
    NumberUpDown,
    NumerUpDown,
    RelativeWidth,
    SliderNumericUpDown,
    Spinner,
    Standard,
    StepNumberOption,
    TextBox,
    TextWithUpAndDown,
    UpDown,
    Upbound,
    ValueOnly
}
