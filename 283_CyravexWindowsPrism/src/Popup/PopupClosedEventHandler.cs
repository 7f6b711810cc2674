// Raised by a popup view model when it closes.
namespace Cyravex.Windows.Prism.Popup
{
    public delegate void PopupClosedEventHandler(BasePopupViewModel sender, PopupCloseStates state, object args);
}
