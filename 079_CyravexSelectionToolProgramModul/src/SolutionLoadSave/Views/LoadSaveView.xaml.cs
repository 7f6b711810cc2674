/*
 * Code-behind for the LoadSaveView user control; its constructor only loads the layout defined in
 * XAML and adds no behaviour.
 */
using System.Windows.Controls;
using Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.ViewModels;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views
{
    /// <summary>
    /// Interaction logic for LoadSaveView.xaml
    /// </summary>
    public partial class LoadSaveView : UserControl
    {
        public LoadSaveView()
        {
            InitializeComponent();
        }
    }
}
