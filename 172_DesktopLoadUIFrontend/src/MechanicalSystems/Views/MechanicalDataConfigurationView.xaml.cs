/*
 * Code-behind for a NavigatableView-derived view; its constructor only builds the content declared
 * in the matching XAML.
 */
using System.Windows;
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for MechanicalDataConfigurationView.xaml
/// </summary>
public partial class MechanicalDataConfigurationView : NavigatableView
{
    public MechanicalDataConfigurationView()
    {
        InitializeComponent();
    }

}
