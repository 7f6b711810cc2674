/*
 * Code-behind for the LoadSaveContentView user control; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Details
{
    /// <summary>
    /// Interaction logic for LoadSaveContentView.xaml
    /// </summary>
    public partial class LoadSaveContentView : UserControl
    {
        public LoadSaveContentView()
        {
            InitializeComponent();
        }
    }
}
