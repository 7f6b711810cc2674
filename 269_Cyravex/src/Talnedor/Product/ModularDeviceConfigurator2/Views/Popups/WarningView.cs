/*
 * Code-behind for a popup view built on PopupControl; it only loads its XAML-declared content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.Views.Popups;

/// <summary>
/// Interaction logic for WarningView.xaml
/// </summary>
public partial class WarningView : PopupControl
{
    public WarningView()
    {
        // Builds the element tree declared in the matching XAML; without this call the popup shows
        // no content.
        InitializeComponent();
    }
}
