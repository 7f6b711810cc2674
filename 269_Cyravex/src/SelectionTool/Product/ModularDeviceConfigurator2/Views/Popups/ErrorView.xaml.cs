/*
 * Code-behind for a popup that moves focus into itself after loading, so the keyboard can act on
 * it at once.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class ErrorView : PopupControl
{
    public ErrorView()
    {
        InitializeComponent();

        // Subscribing here defers the focus move until the elements exist.
        Loaded += ErrorView_Loaded;
    }

    private void ErrorView_Loaded(object sender, RoutedEventArgs e)
    {
        // Give focus on "CLOSE" button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
