/*
 * Code-behind for the CloudProjectChooser user control; its constructor only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Details
{
    /// <summary>
    /// Interaction logic for CloudProjectChooser.xaml
    /// </summary>
    public partial class CloudProjectChooser : UserControl
    {
        public CloudProjectChooser()
        {
            InitializeComponent();
        }
    }
}
