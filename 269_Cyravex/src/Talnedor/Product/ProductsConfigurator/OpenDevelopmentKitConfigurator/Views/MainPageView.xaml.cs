using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.Views;

/// <summary>
/// Interaktionslogik für MainPageView.xaml
/// </summary>
public partial class MainPageView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MainPageView"/> class.
    /// </summary>
    public MainPageView()
    {
        // Loads the XAML; BaseScrollViewer stays null until this call creates the scroll area.
        InitializeComponent();
    }
}
