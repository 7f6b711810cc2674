using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for RackItemSidebarDetailsView.xaml
/// </summary>
public partial class RackItemSidebarDetailsView : UserControl
{
    public RackItemSidebarDetailsView()
    {
        // Loads the XAML content so that bindings and named parts exist.
        InitializeComponent();
    }
}
