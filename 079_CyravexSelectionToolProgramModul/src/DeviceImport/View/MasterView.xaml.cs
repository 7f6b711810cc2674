/*
 * Code-behind for a popup view whose content comes from XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.View; 

/// <summary>
/// MasterView.xaml 的交互逻辑
/// </summary>
public partial class MasterView : PopupControl
{
    public MasterView()
    {
        // Builds the elements declared in the XAML markup.
        InitializeComponent();
    }
}
