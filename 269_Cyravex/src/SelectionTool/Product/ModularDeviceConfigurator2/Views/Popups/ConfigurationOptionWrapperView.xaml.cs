/*
 * Code-behind for a popup that puts keyboard focus inside itself once it is shown. Focus cannot
 * move until the element is loaded.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class ConfigurationOptionWrapperView : PopupControl
{
    public ConfigurationOptionWrapperView()
    {
        InitializeComponent();

        // Focus is moved in Loaded because the visual tree is not built yet in the constructor.
        Loaded += ConfigurationOptionWrapperView_Loaded;
    }

    private void ConfigurationOptionWrapperView_Loaded(object sender, RoutedEventArgs e)
    {
        // give focus on "OK"-button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
