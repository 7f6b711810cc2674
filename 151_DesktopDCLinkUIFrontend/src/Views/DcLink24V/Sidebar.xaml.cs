using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.DcLink24V;

/// <summary>
/// Interaction logic for Sidebar.xaml
/// </summary>
public partial class Sidebar : UserControl
{
    public Sidebar()
    {
        // Builds the content declared in the XAML before the sidebar is shown.
        InitializeComponent();
    }
}
