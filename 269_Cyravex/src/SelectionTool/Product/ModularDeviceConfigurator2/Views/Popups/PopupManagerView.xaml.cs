/*
 * UserControl code-behind with no logic of its own.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class PopupManagerView : UserControl
{
    public PopupManagerView()
    {
        // Named XAML elements stay null until this call returns.
        InitializeComponent();
    }
}
