namespace Cyravex.Base.Windows.Prism
{
    /// <summary>
    ///     Identifies the sendet Signal
    /// </summary>
    public enum CommandSignals
    {
        /// <summary>
        ///     close (after apply changes or OK)
        /// </summary>
        Close,

        /// <summary>
        ///     Close and abort changes (MessageBox and DB changes)
        /// </summary>
        Cancel
    }
}
