/*
 * Code-behind for the linear motor options control, which only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views;

/// <summary>
/// Interaktionslogik für LinearMotorOptionsView.xaml
/// </summary>
public partial class LinearMotorOptionsView : UserControl
{
    public LinearMotorOptionsView()
    {
        // Loads the XAML content; nothing else is set up here.
        InitializeComponent();
    }

}
