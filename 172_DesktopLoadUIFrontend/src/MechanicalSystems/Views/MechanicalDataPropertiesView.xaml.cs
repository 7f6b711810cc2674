/*
 * Code-behind for a NavigatableView-derived view whose constructor just builds the XAML-declared
 * content.
 */
using System.Windows;
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for MechanicalDataPropertiesView.xaml
/// </summary>
public partial class MechanicalDataPropertiesView : NavigatableView
{

    public MechanicalDataPropertiesView()
    {
        InitializeComponent();
    }
}
