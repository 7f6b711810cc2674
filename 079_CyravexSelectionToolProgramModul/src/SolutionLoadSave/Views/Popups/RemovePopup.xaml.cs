/*
 * Code-behind for a WPF Popup subclass named RemovePopup; its constructor only loads the XAML
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Popups
{
    /// <summary>
    /// Interaction logic for RemovePopup.xaml
    /// </summary>
    public partial class RemovePopup : System.Windows.Controls.Primitives.Popup
    {
        public RemovePopup()
        {
            InitializeComponent();
        }
    }
}
