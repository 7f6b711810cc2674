/*
 * Code-behind for the linear motor dimensioning header control; its layout comes entirely from the
 * paired XAML.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views;

/// <summary>
/// Interaction logic for LinearMotorDimensioningHeaderView.xaml
/// </summary>
public partial class LinearMotorDimensioningHeaderView : System.Windows.Controls.UserControl
{
    public LinearMotorDimensioningHeaderView()
    {
        // Builds the control tree declared in the XAML; named elements exist only after this call.
        InitializeComponent();
    }
}
