using System.Windows;
using System.Windows.Controls;
namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Defines the view for the product articles configuration
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class ProductArticlesConfigView : UserControl
{
    #region Constructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="ProductArticlesConfigView" /> class.
    /// </summary>
    public ProductArticlesConfigView()
    {
        // Creates the elements declared in the XAML; bindings resolve against the DataContext
        // inherited from the hosting region.
        InitializeComponent();
    }

    #endregion Constructor
}
