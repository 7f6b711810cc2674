#region Using Directives

using System.Windows.Controls;

#endregion

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views;

/// <summary>
/// Interaction logic for LinearMotorBaseTypeListItem.xaml
/// </summary>
public partial class LinearMotorBaseTypeListItem : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LinearMotorBaseTypeListItem"/> class.
    /// </summary>
    public LinearMotorBaseTypeListItem()
    {
        // Builds the Grid from the XAML and assigns the Root name; code-behind must not use named
        // elements before this call.
        InitializeComponent();
    }
}
