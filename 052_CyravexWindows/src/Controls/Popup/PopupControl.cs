using System.Windows.Controls;

namespace Cyravex.Windows.Controls.Popup
{
    /// <summary>
    /// Root element of a popup view written in XAML (the view's content is what the popup shows).
    /// </summary>
    public class PopupControl : ContentControl
    {
    }
}
