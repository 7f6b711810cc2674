using System.Windows;
using System.Windows.Controls;
namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Interaction logic for SumStateConfigView.xaml
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class SumStateConfigView : UserControl
{
    public SumStateConfigView()
    {
        // Loads the XAML defining the summary state configuration.
        InitializeComponent();
    }
}
