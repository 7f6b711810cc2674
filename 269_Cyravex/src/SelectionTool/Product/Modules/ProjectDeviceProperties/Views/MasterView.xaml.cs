using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.Views; 

/// <summary>
///  Interaction logic for MasterView.xaml
/// </summary>  
public partial class MasterView : UserControl {
    /// <summary>
    /// The constructor must call InitializeComponent to load the layout from MasterView.xaml.
    /// </summary>
    public MasterView() {
        InitializeComponent();
    }

}
