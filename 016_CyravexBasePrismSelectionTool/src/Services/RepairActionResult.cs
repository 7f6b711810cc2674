namespace Cyravex.Base.Prism.SelectionTool.Services;

/// <summary>
/// Repräsentiert das Ergebnis der Durchführung einer Reparaturaktion.
/// </summary>
internal class RepairActionResult
{
    /// <summary>
    /// Null means the repair finished without a popup to show.
    /// </summary>
    public PopupToShow? PopupToShow { get; }

    /// <param name="popupToShow">PopupToShow</param>
    public RepairActionResult(PopupToShow? popupToShow = null) => this.PopupToShow = popupToShow;
}
