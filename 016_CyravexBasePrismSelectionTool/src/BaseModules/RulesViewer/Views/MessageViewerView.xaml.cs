/*
 * Code-behind for a WPF user control whose content is defined entirely in its XAML.
 */
using System.Windows.Controls;

#nullable disable
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views;

public partial class MessageViewerView : UserControl
{
    public MessageViewerView()
    {
        this.InitializeComponent();
    }
}
