using System.Windows;
using System.Windows.Controls;
namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Interaction logic for SumStateView.xaml
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class SumStateView : UserControl
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="SumStateView" /> class.
    /// </summary>
    public SumStateView()
    {
        // Loads the XAML defining the summary state display.
        InitializeComponent();
    }
}
