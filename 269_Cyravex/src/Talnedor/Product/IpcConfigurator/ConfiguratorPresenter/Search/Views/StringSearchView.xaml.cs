namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search.Views;

using System.Windows;
using System.Windows.Controls;

/// <summary>
///   Interaction logic for StringSearchView.xaml
/// </summary>
public partial class StringSearchView : UserControl
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="StringSearchView" /> class.
    /// </summary>
    public StringSearchView()
    {
        // InitializeComponent builds the border, pop-up image and text box from XAML; named
        // elements stay null until it runs.
        this.InitializeComponent();
    }
}
