/*
 * Code-behind for a popup that moves keyboard focus to its first tab-order element when it has
 * loaded.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class SearchView : PopupControl
{
    public SearchView()
    {
        InitializeComponent();

        // The move happens in Loaded, since the visual tree is incomplete here.
        Loaded += SearchView_Loaded;
    }

    private void SearchView_Loaded(object sender, RoutedEventArgs e)
    {
        // Give focus on search button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
