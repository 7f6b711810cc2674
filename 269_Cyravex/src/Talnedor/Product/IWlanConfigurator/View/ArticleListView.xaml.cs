using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for ArticleListView.xaml
/// </summary>
public partial class ArticleListView : UserControl
{
    public ArticleListView()
    {
        // Builds the visual tree from XAML. Keep this as the first statement.
        InitializeComponent();
    }
}
