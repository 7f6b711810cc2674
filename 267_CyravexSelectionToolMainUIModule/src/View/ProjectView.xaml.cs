using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.MainUIModule.View;

/// <summary>
///     Interaction logic for ProjectView.xaml
/// </summary>
public partial class ProjectView : UserControl
{
    /// <summary>
    /// InitializeComponent builds the XAML tree; without it the view renders empty and named
    /// elements stay null.
    /// </summary>
    public ProjectView() { InitializeComponent(); }
}
