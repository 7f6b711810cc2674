/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Views;

public partial class EnergyTransformerSelectorPageView : UserControl
{
    public EnergyTransformerSelectorPageView()
    {
        // Builds the elements declared in XAML; without this call the view shows nothing.
        InitializeComponent();
    }
}
