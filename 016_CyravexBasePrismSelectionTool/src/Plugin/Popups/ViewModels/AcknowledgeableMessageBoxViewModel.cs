/*
 * View model for an OK/Cancel message box whose title, text and icon come from an IMessageBoxData.
 * The constructor asks the data's acknowledge handler whether the message was already
 * acknowledged, and sets AutoClose if it was. An acknowledgement is written only when the popup
 * closes in the OK state: always when HideNeverShowAgain is set, and otherwise only if the handler
 * allows it and the user set IsAcknowledged.
 */
using Cyravex.Plugin;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;

public class AcknowledgeableMessageBoxViewModel : BasePopupViewModel
{
    private readonly IMessageBoxData _messageBoxData;

    private bool _isAcknowledged;

    public AcknowledgeableMessageBoxViewModel(IMessageBoxData messageBoxData)
    {
        _messageBoxData = messageBoxData;
        // This runs once, during construction. AutoClose has only a getter, so a later
        // acknowledgement does not change it for this instance.
        if (IsAlreadyAcknowledged())
        {
            AutoClose = true;
        }
    }

    public string AcceptText
    {
        get
        {
            return new ProgramText("Button.Accept").Text;
        }
    }

    public bool AutoClose { get; }

    public PopupButtons Button
    {
        get
        {
            return PopupButtons.OkCancel;
        }
    }

    public bool CanAcknowledged
    {
        get
        {
            // With HideNeverShowAgain the user is offered no choice, so this is false even when
            // the handler could acknowledge. IsAlreadyAcknowledged then returns false as well, so
            // such a box never auto-closes.
            if (_messageBoxData.HideNeverShowAgain)
            {
                return false;
            }
            return _messageBoxData?.AcknowledgeHandler?.CanAcknowledge() ?? false;
        }
    }

    public string CancelText
    {
        get
        {
            return new ProgramText("Button.Close").Text;
        }
    }

    public PopupButton DefaultButton
    {
        get
        {
            return PopupButton.Cancel;
        }
    }

    public PopupIcon Icon
    {
        get
        {
            return _messageBoxData.Icon;
        }
    }

    public bool IsAcknowledged
    {
        get
        {
            return _isAcknowledged;
        }
        set
        {
            _isAcknowledged = value;
            OnPropertyChanged("IsAcknowledged");
        }
    }

    public string Text
    {
        get
        {
            return _messageBoxData.Text;
        }
    }

    public string Title
    {
        get
        {
            return _messageBoxData.Title;
        }
    }

    private void HandleAcknowledgeState()
    {
        // Trace: with HideNeverShowAgain true, OK calls Acknowledge even though CanAcknowledged is
        // false. With it false, a handler that can acknowledge plus IsAcknowledged true leads to
        // Acknowledge. Every other case stores nothing.
        if (_messageBoxData.HideNeverShowAgain)
        {
            _messageBoxData?.AcknowledgeHandler?.Acknowledge();
            return;
        }
        if (!CanAcknowledged)
        {
            return;
        }
        if (IsAcknowledged)
        {
            _messageBoxData?.AcknowledgeHandler?.Acknowledge();
        }
    }

    private bool IsAlreadyAcknowledged()
    {
        if (!CanAcknowledged)
        {
            return false;
        }
        return _messageBoxData?.AcknowledgeHandler?.IsAcknowledged() ?? false;
    }

    protected override void OnCloseCommandExecute()
    {
        // The window's close action takes the same path as Cancel.
        OnCancelCommandExecute();
    }

    private void OnClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
    {
        // Any close state other than OK leaves the stored acknowledgement untouched.
        if (PopupCloseStates.OkCommand == state)
        {
            HandleAcknowledgeState();
        }
    }

    protected override void RegistEvents()
    {
        base.RegistEvents();
        // OnClosed is attached here and detached in UnregistEvents, so its lifetime follows the
        // base class's registration calls.
        Closed += OnClosed;
    }

    protected override void UnregistEvents()
    {
        base.UnregistEvents();
        Closed -= OnClosed;
    }
}
