// Buttons and icon of a message popup, and where a popup sits in its presenter.
// OK and OkOnly are other spellings of Ok, OK_Cancel of OkCancel, Info of Information.
namespace Cyravex.Windows.Prism.Popup.Controls
{
    public enum PopupButtons
    {
        Ok,
        OK = Ok,
        OkOnly = Ok,
        OkCancel,
        OK_Cancel = OkCancel,
        YesNo,
        YesNoCancel,
        Close,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        OkAndCancel
    }

    /// <summary>One button of a message popup (the one focused by default).</summary>
    public enum PopupButton
    {
        Ok,
        Cancel,
        Yes,
        No,
        Close,
    }

    public enum PopupIcon
    {
        None,
        Information,
        Info = Information,
        Warning,
        Error,
        Question,
        Success,
    }

    public enum PopupPositions
    {
        Fullscreen,
        Center,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }
}
