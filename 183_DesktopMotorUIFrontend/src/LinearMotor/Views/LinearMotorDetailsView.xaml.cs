#region using directives

using System.Windows.Controls;
using Desktop.Common.UI.Controls.TranslatedText;

#endregion

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views;

/// <summary>
/// Interaction logic for LinearMotorDetailsView.xaml.
/// </summary>
public partial class LinearMotorDetailsView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LinearMotorDetailsView"/> class.
    /// </summary>
    public LinearMotorDetailsView()
    {
        // Creates the named labels and the DisplayedValuesAreObsolete control; they remain null
        // until this call returns.
        InitializeComponent();
    }
}
