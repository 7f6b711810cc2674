/*
 * Implements the plugin popup interface with no user interface at all: each member either does
 * nothing or returns a fixed answer. Disclaimers count as accepted, catalog requests return an
 * empty result, and message boxes report Close.
 */
using System.ComponentModel;
using System.Linq;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

/// <summary>
/// Implementation of the popup service of a plugin.
/// </summary>
internal class WebPluginPopupService : IPluginPopupService
{
    /// <inheritdoc />
    public void BlockUserInput()
    {
    }

    /// <inheritdoc />
    public void BlockUserInput(string message)
    {
    }

    /// <inheritdoc />
    public void BlockUserInput(INotifyPropertyChanged content)
    {
    }

    /// <inheritdoc />
    public void Close(object content)
    {
    }

    /// <inheritdoc />
    public void ReleaseUserInput()
    {
    }

    public void Show(PopupDefinition popup)
    {
    }

    /// <inheritdoc />
    public bool AskUserForDisclaimerAcceptance(string title, string text, string id, AcceptanceLifetime acceptanceLifetime)
    {
        // Reports acceptance without asking the user, so callers go on as if the disclaimer had
        // been accepted.
        return true;
    }

    public void ShowArticleDetails(string mlfb, ArticleDetailsFooterButton footerButton)
    {
    }

    /// <inheritdoc />
    public Cyravex.Plugin.CatalogPopupResult ShowCatalog(CatalogPopupDefinition definition)
    {
        // An empty result, the same shape the desktop service returns when no selection is made.
        return new CatalogPopupResult(Enumerable.Empty<CatalogResult>());
    }

    /// <inheritdoc />
    public MessageBoxSelection ShowMessageBox(MessageBoxDefinition messageBox)
    {
        // A fixed Close selection, as if the user had dismissed the box.
        return MessageBoxSelection.Close;
    }

    public void ShowModal(PopupDefinition popup)
    {
    }
}
