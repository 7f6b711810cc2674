/*
 * Code-behind for a WPF Popup subclass named SearchPopup; its constructor only loads the XAML
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views.Popups
{
    /// <summary>
    /// Interaction logic for SearchPopup.xaml
    /// </summary>
    public partial class SearchPopup : System.Windows.Controls.Primitives.Popup
    {
        public SearchPopup()
        {
            InitializeComponent();
        }
    }
}
