namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the workflow status at the current step/page.
    /// </summary>
    public enum TabbedSelectionPageStatus
    {
        /// <summary>
        /// The current step has no extra-indicator.
        /// </summary>
        None,

        /// <summary>
        /// The current step has the yellow warning that we missed something.
        /// <remarks>
        /// Step has not been done, but not critical.
        /// </remarks>
        /// </summary>
        Warning,

        /// <summary>
        /// The current step has a red error that we missed something.
        /// </summary>
        /// <remarks>
        /// The user MUST finish it before he continues.
        /// </remarks>
        Error
    }
}
