using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's entry point for displaying and handling popups.
/// </summary>
[PublicAPI]
public interface IPluginPopupService
{
    /// <summary>
    /// Blocks the user from interacting with the application until <see cref="ReleaseUserInput" /> is called.
    /// </summary>
    void BlockUserInput();

    /// <summary>
    /// Blocks the user from interacting with the application until <see cref="ReleaseUserInput" /> is called.
    /// </summary>
    /// <param name="message">The message to display accompanying the wait animation.</param>
    void BlockUserInput(string message);

    /// <summary>
    /// Blocks the user from interacting with the application until <see cref="ReleaseUserInput" /> is called.
    /// </summary>
    /// <param name="content">The content to display accompanying the wait animation.</param>
    /// <remarks>Make sure that the instance implements <see cref="PropertyChangedEventHandler" /> so that UI updates are performed automatically.</remarks>
    void BlockUserInput(INotifyPropertyChanged content);

    /// <summary>
    /// Closes the popup specified by its content <paramref name="content"/>.
    /// </summary>
    /// <param name="content">The content of the popup to close.</param>
    void Close(object content);

    /// <summary>
    /// Releases the user from the blocking input state as initiated by a call to <see cref="BlockUserInput" />.
    /// </summary>
    void ReleaseUserInput();

    /// <summary>
    /// Shows a popup according to <paramref name="popup" />.
    /// </summary>
    /// <param name="popup">The definition of the popup to show.</param>
    void Show(PopupDefinition popup);

    /// <summary>
    /// Shows a modal popup according to <paramref name="popup" />. The user has to confirm the popup to continue.
    /// </summary>
    /// <param name="popup">The definition of the popup to show.</param>
    /// <remarks>
    /// Do not use this popup to indicate a blocking action while processing data. Rather use <see cref="BlockUserInput()" />.
    /// </remarks>
    void ShowModal(PopupDefinition popup);

    /// <summary>
    /// Shows a disclaimer to the user.
    /// </summary>
    /// <param name="title">The title of the disclaimer.</param>
    /// <param name="text">The text of the disclaimer.</param>
    /// <param name="id">The identifier of the disclaimer.</param>
    /// <param name="acceptanceLifetime">Duration of validity of the acceptance.</param>
    /// <returns>True if the user accepts the disclaimer; otherwise, false.</returns>
    bool AskUserForDisclaimerAcceptance(string title, string text, string id, AcceptanceLifetime acceptanceLifetime);

    /// <summary>
    /// Shows the Article Details popup based on user's 6P6S selection
    /// </summary>
    /// <param name="mlfb">The mlfb of the item to show</param>
    /// <param name="footerButton">The type of button to show in the footer</param>
    void ShowArticleDetails(string mlfb, ArticleDetailsFooterButton footerButton);

    /// <summary>
    /// Shows the Catalog.
    /// </summary>
    /// <param name="definition">The content (catalog) and configuration of the popup window.</param>
    /// <returns>User's catalog selections and catalog filter status.</returns>
    CatalogPopupResult ShowCatalog(CatalogPopupDefinition definition);

    /// <summary>
    /// Shows a message box to the user.
    /// </summary>
    /// <param name="messageBox">The definition of the message box including texts and buttons to show.</param>
    /// <returns>The user's selection in the message box.</returns>
    MessageBoxSelection ShowMessageBox(MessageBoxDefinition messageBox);
}
