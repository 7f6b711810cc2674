/*
 * WPF user control whose behaviour lives entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for ReinforcedDCLinkBridgeSuitabilityView.xaml
/// </summary>
public partial class ReinforcedDcLinkBridgeSuitabilityView : UserControl
{
    public ReinforcedDcLinkBridgeSuitabilityView()
    {
        // Instantiates the markup-declared elements and bindings.
        InitializeComponent();
    }
}
