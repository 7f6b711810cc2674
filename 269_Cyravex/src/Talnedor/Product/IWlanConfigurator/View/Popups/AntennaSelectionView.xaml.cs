/*
 * Popup view code-behind that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View.Popups;

/// <summary>
/// Interaktionslogik für AntennaSelectionView.xaml
/// </summary>
public partial class AntennaSelectionView : UserControl
{
    public AntennaSelectionView()
    {
        // Must run before any named XAML element is used.
        InitializeComponent();
    }
}
