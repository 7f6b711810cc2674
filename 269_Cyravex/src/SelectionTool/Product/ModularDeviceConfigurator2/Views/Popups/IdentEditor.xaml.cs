/*
 * Code-behind for a Prism-namespace PopupControl view that only loads its XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class IdentEditor : PopupControl
{
    public IdentEditor() { InitializeComponent(); }
}
