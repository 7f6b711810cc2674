/*
 * Code-behind for a WPF Popup subclass named RenamePopup; its constructor only loads the XAML
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Popups
{
    /// <summary>
    /// Interaction logic for RenamePopup.xaml
    /// </summary>
    public partial class RenamePopup : System.Windows.Controls.Primitives.Popup
    {
        public RenamePopup()
        {
            InitializeComponent();
        }
    }
}
