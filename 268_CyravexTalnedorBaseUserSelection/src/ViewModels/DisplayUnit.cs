namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

/// <summary>
/// Unit shown next to a numeric value.
/// </summary>
public enum DisplayUnit
{
    /// <summary>
    /// No unit is shown.
    /// </summary>
    None = 0,
    Ampere = 1,
    Millimeters = 2,
    Dot = 3,
    Percentage = 4,

    // The name 016's battery selector uses.
    NoDisplayUnit = None
}
