/*
 * Code-behind for a popup control that sends keyboard focus to its first focusable element once it
 * has loaded.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;

public partial class SmartFilterWrapperView : PopupControl
{
    public SmartFilterWrapperView()
    {
        InitializeComponent();

        // The handler waits for Loaded, since MoveFocus needs the loaded visual tree.
        Loaded += OnSmartFilterMasterViewLoaded;
    }

    private void OnSmartFilterMasterViewLoaded(object sender, RoutedEventArgs e)
    {
        // give focus on "OK"-button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
