/*
 * Holds the content of one message box: title, text, buttons, icon and an optional acknowledgement
 * handler. Title and text are fixed once it is built, while the buttons, the icon and the
 * never-show-again flag can still be changed.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

public class MessageBoxData : IMessageBoxData
{
    public MessageBoxData(string title, string text, PopupButtons button, PopupIcon icon)
    {
        Title = title;
        Text = text;
        Button = button;
        Icon = icon;
    }

    /// <summary>
    /// Chains to the main constructor with an Ok button and a Warning icon, then stores the
    /// handler. The other constructor leaves AcknowledgeHandler null.
    /// </summary>
    public MessageBoxData(string title, string text, IAcknowledgedHandler acknowledgeHandler)
        : this(title, text, PopupButtons.Ok, PopupIcon.Warning)
    {
        AcknowledgeHandler = acknowledgeHandler;
    }

    public IAcknowledgedHandler AcknowledgeHandler { get; }
    public PopupButtons Button { get; set; }
    public bool HideNeverShowAgain { get; set; }
    public PopupIcon Icon { get; set; }
    public string Text { get; }
    public string Title { get; }
}
