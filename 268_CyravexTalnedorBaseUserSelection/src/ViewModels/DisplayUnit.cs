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

    // The name 016's battery selector uses.
    NoDisplayUnit = None
}
