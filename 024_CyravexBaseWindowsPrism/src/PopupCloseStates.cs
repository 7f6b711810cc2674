namespace Cyravex.Base.Windows.Prism
{
    /// <summary>
    /// Outcome reported when a popup closes.
    /// </summary>
    public enum PopupCloseStates
    {
        /// <summary>
        ///     Aktion korrekt ausgeführt/Einstellung übernommen
        /// </summary>
        Correct,
        /// <summary>
        ///     Aktion abgebrochen/Benutzereinstellung verworfen
        /// </summary>
        Abort,
        /// <summary>
        ///     Es ist ein Fehler aufgetreten/Ein bestimmtes angegebenes Datum liegt außerhalb des Versionsintervall der Datenbank
        /// </summary>
        AbortByException
    }
}
