/*
 * Code-behind for a WPF Popup subclass named AddPopup; its constructor only loads the XAML
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Popups
{
    /// <summary>
    /// Interaction logic for AddPopup.xaml
    /// </summary>
    public partial class AddPopup : System.Windows.Controls.Primitives.Popup
    {
        public AddPopup()
        {
            InitializeComponent();
        }
    }
}
