using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views;

/// <summary>
///     Interaction logic for GroupView.xaml
/// </summary>
public partial class GroupView : UserControl
{
    public GroupView()
    {
        // Loads the markup, which declares no child elements and no names.
        InitializeComponent();
    }
}
