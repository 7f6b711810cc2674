/*
 * UserControl code-behind, not a popup; its content comes from the paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Views;

public partial class ShareProjectView: UserControl
{
    public ShareProjectView()
    {
        InitializeComponent();
    }
}
