using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for ArticleRowView.xaml
/// </summary>
public partial class ArticleRowView : UserControl
{
    public ArticleRowView()
    {
        // Loads the row's XAML. Named elements cannot be accessed before this call.
        InitializeComponent();
    }
}
