using System.Windows;
using System.Windows.Controls;
namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Defines the view for the product articles
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class ProductArticlesView : UserControl
{
    #region Constructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="ProductArticlesView" /> class.
    /// </summary>
    public ProductArticlesView()
    {
        // Creates the elements declared in the XAML; the article list appears once a DataContext
        // is inherited.
        InitializeComponent();
    }

    #endregion Constructor
}
