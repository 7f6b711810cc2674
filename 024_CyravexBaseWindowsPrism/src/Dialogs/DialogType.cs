namespace Cyravex.Base.Windows.Prism.Dialogs
{
    /// <summary>
    /// Gibt die Art des Dateidialogs vor
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// Save is the default for AskForFileName.
        /// </summary>
        Save,
        Open
    }
}
