using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

/// <summary>
/// Interaction logic for SimpleInfoView.xaml
/// </summary>
public partial class SimpleInfoView : PopupControl
{
    public SimpleInfoView()
    {
        InitializeComponent();

        // Give focus on "OK" button
        Loaded += SimpleInfoView_Loaded;
    }

    /// <summary>
    /// Runs after the visual tree exists; focus lands on the first focusable control in tab order.
    /// </summary>
    private void SimpleInfoView_Loaded(object sender, RoutedEventArgs e)
    {
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
