using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Views;

/// <summary>
/// The navigation view.
/// </summary>
public partial class NavigationView : UserControl
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public NavigationView()
    {
        // Loads the XAML layout; this view has no other setup or logic.
        InitializeComponent();
    }
}
