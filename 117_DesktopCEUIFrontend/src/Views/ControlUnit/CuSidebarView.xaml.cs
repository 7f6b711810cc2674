using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
/// Interaction logic for CuSidebarView.xaml
/// </summary>
public partial class CuSidebarView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; the sidebar has no code-behind logic.
    /// </summary>
    public CuSidebarView()
    {
        InitializeComponent();
    }
}
