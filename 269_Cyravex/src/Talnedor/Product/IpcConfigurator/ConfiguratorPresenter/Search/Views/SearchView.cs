namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search.Views;

using System.Windows;
using System.Windows.Controls;

/// <summary>
///   Interaction logic for SearchView.xaml
/// </summary>
public partial class SearchView : UserControl
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="SearchView" /> class.
    /// </summary>
    public SearchView()
    {
        // InitializeComponent loads the XAML markup; the empty markup means this view currently
        // has no child elements to build.
        this.InitializeComponent();
    }
}
