/*
 * Code-behind for a popup control that, once loaded, moves keyboard focus to the first focusable
 * element inside it.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class SlavesEditorView : PopupControl
{
    public SlavesEditorView()
    {
        InitializeComponent();

        // Deferring to Loaded makes sure the elements can receive focus.
        Loaded += SlavesEditorView_Loaded;
    }

    private void SlavesEditorView_Loaded(object sender, RoutedEventArgs e)
    {
        // Give focus on "OK" button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
