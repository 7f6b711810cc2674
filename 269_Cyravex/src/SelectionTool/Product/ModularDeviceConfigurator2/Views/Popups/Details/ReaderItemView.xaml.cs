/*
 * UserControl code-behind with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;

public partial class ReaderItemView : UserControl
{
    public ReaderItemView() { InitializeComponent(); }
}
