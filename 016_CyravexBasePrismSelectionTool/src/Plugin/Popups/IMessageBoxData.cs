namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups
{
    using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;
    using Cyravex.Windows.Prism.Popup.Controls;

    /// <summary>
    /// Everything needed to show one message box. HideNeverShowAgain and AcknowledgeHandler
    /// together decide whether the box can be suppressed later.
    /// </summary>
    public interface IMessageBoxData
    {
        /// <summary>
        /// Gets the acknowledge handler for this popup.
        /// </summary>
        IAcknowledgedHandler AcknowledgeHandler { get; }

        /// <summary>
        /// Gets the buttons to show in the popup.
        /// </summary>
        PopupButtons Button { get; }

        /// <summary>
        /// Gets a value indicating whether to hide the never-show-again-checkbox.
        /// </summary>
        bool HideNeverShowAgain { get; }

        /// <summary>
        /// Gets the icon for this popup.
        /// </summary>
        PopupIcon Icon { get; }

        /// <summary>
        /// Gets the text of the popup.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the title of the popup.
        /// </summary>
        string Title { get; }
    }
}
