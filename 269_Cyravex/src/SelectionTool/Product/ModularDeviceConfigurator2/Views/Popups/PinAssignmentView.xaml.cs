/*
 * Code-behind for a popup that moves focus into itself on Loaded, landing on the first element in
 * tab order.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class PinAssignmentView : PopupControl
{
    public PinAssignmentView()
    {
        InitializeComponent();

        // Running in Loaded rather than here ensures the target element already exists.
        Loaded += PinAssignmentView_Loaded;
    }

    private void PinAssignmentView_Loaded(object sender, RoutedEventArgs e)
    {
        // give focus on "OK"-button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
