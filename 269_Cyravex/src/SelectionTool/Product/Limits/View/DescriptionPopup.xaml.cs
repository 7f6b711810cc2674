/*
 * Popup code-behind; the constructor only loads the layout declared in XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.Limits.View;

public partial class DescriptionPopup : PopupControl
{
    public DescriptionPopup()
    {
        InitializeComponent();
    }
}
