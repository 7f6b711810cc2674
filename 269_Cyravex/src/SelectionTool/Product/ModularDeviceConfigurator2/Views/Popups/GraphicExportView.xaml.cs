/*
 * Code-behind for a popup that, once loaded, moves keyboard focus to the first element in its tab
 * order.
 */
using System.Windows;
using System.Windows.Input;

using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class GraphicExportView : PopupControl
{
    public GraphicExportView()
    {
        InitializeComponent();

        // MoveFocus can only find a target after loading, hence the Loaded handler.
        Loaded += GraphicExportView_Loaded;
    }

    private void GraphicExportView_Loaded(object sender, RoutedEventArgs e)
    {
        // give focus to "ok"-button
        MoveFocus(new(FocusNavigationDirection.First));
    }
}
