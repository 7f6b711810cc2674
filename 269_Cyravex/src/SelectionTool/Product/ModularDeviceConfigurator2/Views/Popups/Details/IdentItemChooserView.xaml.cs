/*
 * Popup view code-behind, derived from the Prism-namespace PopupControl, whose constructor only
 * loads its XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;

public partial class IdentItemChooserView : PopupControl
{
    public IdentItemChooserView() { InitializeComponent(); }
}
