/*
 * Code-behind for a WPF user control whose layout comes from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views;

/// <summary>
///     Interaction logic for PopupConfiguratorView.xaml
/// </summary>
public partial class PopupConfiguratorView : UserControl
{
    public PopupConfiguratorView()
    {
        // Loads the XAML-defined content into the control; without it the control stays empty.
        InitializeComponent();
    }
}
