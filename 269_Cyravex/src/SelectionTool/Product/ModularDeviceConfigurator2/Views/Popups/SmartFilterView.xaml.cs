/*
 * UserControl code-behind whose constructor just loads the compiled XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class SmartFilterView : UserControl
{
    public SmartFilterView() { InitializeComponent(); }
}
