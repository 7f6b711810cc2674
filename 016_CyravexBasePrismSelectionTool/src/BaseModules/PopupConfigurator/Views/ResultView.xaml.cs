using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views;

/// <summary>
///     Interaction logic for ResultView.xaml
/// </summary>
public partial class ResultView : UserControl
{
    public ResultView()
    {
        // TreeView_ConfiguredComponents is assigned here and stays null until this call has run.
        InitializeComponent();
    }
}
