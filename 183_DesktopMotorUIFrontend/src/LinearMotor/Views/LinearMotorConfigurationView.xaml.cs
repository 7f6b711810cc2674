#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Desktop.Common.UI.Frontend;

#endregion

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views;

/// <summary>
/// Interaction logic for LinearMotorConfigurationView.xaml.
/// </summary>
public partial class LinearMotorConfigurationView : NavigatableView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LinearMotorConfigurationView"/> class.
    /// </summary>
    public LinearMotorConfigurationView()
    {
        // Builds the XAML content; the view derives from NavigatableView, so the XAML root must
        // stay frontend:NavigatableView to match this partial class.
        InitializeComponent();
    }
}
