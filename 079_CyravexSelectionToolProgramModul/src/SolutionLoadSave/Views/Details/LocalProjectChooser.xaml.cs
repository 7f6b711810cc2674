/*
 * Code-behind for the LocalProjectChooser user control; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Details
{
    /// <summary>
    /// Interaction logic for LocalProjectChooser.xaml
    /// </summary>
    public partial class LocalProjectChooser : UserControl
    {
        public LocalProjectChooser()
        {
            InitializeComponent();
        }
    }
}
