/*
 * Code-behind for a popup control whose only logic moves keyboard focus to its first focusable
 * child when loaded.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class IoLinkEditorView : PopupControl
{
    public IoLinkEditorView()
    {
        InitializeComponent();

        // The focus request is deferred to Loaded, when the child elements are in place.
        Loaded += IoLinkEditorView_Loaded;
    }

    private void IoLinkEditorView_Loaded(object sender, RoutedEventArgs e)
    {
        // give focus on "OK"-button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
