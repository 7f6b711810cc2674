// PopupServiceWrapperView: the popup that hosts a presenter (e.g. a catalog) shown through the popup service; its XAML is
// not in the tree, so it is a plain popup control (its layout is not rebuilt).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Windows.Prism.Views
{
    public class PopupServiceWrapperView : PopupControl
    {
    }
}
