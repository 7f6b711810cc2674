/*
 * Exposes an IMessageBoxData's title, text and icon to a popup and ties the box to the data's
 * acknowledge handler. Construction sets AutoClose from the handler's stored state. When the popup
 * closes in the OK state, HandleAcknowledgeState decides whether to record an acknowledgement.
 */
using Cyravex.Plugin;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;

/// <summary>
/// Message box with only an OK button. Acknowledgement works as in the acknowledgeable box.
/// </summary>
public class InformationMessageBoxViewModel : BasePopupViewModel
{
    private readonly IMessageBoxData _messageBoxData;

    private bool _isAcknowledged;

    public InformationMessageBoxViewModel(IMessageBoxData messageBoxData)
    {
        _messageBoxData = messageBoxData;
        // This is checked only here, and AutoClose is get-only. An acknowledgement made later
        // therefore does not affect this instance.
        if (IsAlreadyAcknowledged())
        {
            AutoClose = true;
        }
    }

    public string Ok
    {
        get
        {
            return new ProgramText("Button.Ok").Text;
        }
    }

    public bool AutoClose { get; }

    public PopupButtons Button
    {
        get
        {
            return PopupButtons.Ok;
        }
    }

    public bool CanAcknowledged
    {
        get
        {
            // With HideNeverShowAgain the choice is hidden from the user, so this reports false.
            // As a result IsAlreadyAcknowledged is false and the box never auto-closes in that
            // mode.
            if (_messageBoxData.HideNeverShowAgain)
            {
                return false;
            }
            return _messageBoxData?.AcknowledgeHandler?.CanAcknowledge() ?? false;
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
        // This is the forced path. On OK it records an acknowledgement without consulting
        // CanAcknowledged or the user's choice.
        if (_messageBoxData.HideNeverShowAgain)
        {
            _messageBoxData?.AcknowledgeHandler?.Acknowledge();
            return;
        }
        if (!CanAcknowledged)
        {
            return;
        }
        // Example: the handler can acknowledge but the user left IsAcknowledged false, so the
        // method returns here and nothing is stored.
        if (!IsAcknowledged)
        {
            return;
        }
        _messageBoxData?.AcknowledgeHandler?.Acknowledge();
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
        // Close follows the cancel path. Because Button is Ok alone, pressing OK is the only way
        // to record an acknowledgement.
        OnCancelCommandExecute();
    }

    private void OnClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
    {
        // Other close states leave the stored acknowledgement as it was.
        if (PopupCloseStates.OkCommand == state)
        {
            HandleAcknowledgeState();
        }
    }

    protected override void RegistEvents()
    {
        base.RegistEvents();
        Closed += OnClosed;
    }

    protected override void UnregistEvents()
    {
        base.UnregistEvents();
        Closed -= OnClosed;
    }
}
