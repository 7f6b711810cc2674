/*
 * Code-behind for the SaveAsCloudPopup popup control, built on PopupControl; its constructor only
 * loads the layout defined in XAML.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views
{
    /// <summary>
    /// Interaction logic for SaveAsCloudPopup.xaml
    /// </summary>
    public partial class SaveAsCloudPopup : PopupControl
    {
        public SaveAsCloudPopup()
        {
            InitializeComponent();
        }
    }
}
