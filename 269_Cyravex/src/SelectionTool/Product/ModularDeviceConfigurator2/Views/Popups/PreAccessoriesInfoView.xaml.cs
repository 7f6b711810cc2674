/*
 * Code-behind for a popup control that, after loading, moves keyboard focus to the first focusable
 * element it contains.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class PreAccessoriesInfoView : PopupControl
{
    public PreAccessoriesInfoView()
    {
        InitializeComponent();

        // Waiting for Loaded lets MoveFocus find the element that the XAML creates.
        Loaded += PreAccessoriesInfoView_Loaded;
    }

    private void PreAccessoriesInfoView_Loaded(object sender, RoutedEventArgs e)
    {
        // Give focus on "OK" button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
