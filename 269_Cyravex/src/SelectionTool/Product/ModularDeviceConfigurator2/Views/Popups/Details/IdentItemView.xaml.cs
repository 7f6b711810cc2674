/*
 * UserControl code-behind whose constructor only loads the paired XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;

public partial class IdentItemView : UserControl
{
    public IdentItemView() { InitializeComponent(); }
}
