/*
 * WPF user control code-behind with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for DcLinkCapacitanceSuitabilityDetailsView.xaml
/// </summary>
public partial class DcLinkCapacitanceSuitabilityDetailsView : UserControl
{
    public DcLinkCapacitanceSuitabilityDetailsView()
    {
        // Builds the XAML-declared content tree.
        InitializeComponent();
    }
}
