/*
 * Code-behind for the RecentProjectChooser user control; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Details
{
    /// <summary>
    /// Interaction logic for RecentProjectChooser.xaml
    /// </summary>
    public partial class RecentProjectChooser : UserControl
    {
        public RecentProjectChooser()
        {
            InitializeComponent();
        }
    }
}
