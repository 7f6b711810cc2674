using System.Windows;
using System.Windows.Controls;
namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Defines the view for the motor details
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class DetailsView : UserControl
{
    #region Constructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="DetailsView" /> class.
    /// </summary>
    public DetailsView()
    {
        // Builds the control tree declared in the XAML, so named elements and bindings exist only
        // after this call returns.
        InitializeComponent();
    }

    #endregion Constructor
}
