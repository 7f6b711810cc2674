/*
 * Code-behind for the popup control that SolutionLoadSave.Process shows modally with a
 * LoadSavePopupViewModel; the constructor only loads its XAML.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SolutionLoadSave.Views
{
    /// <summary>
    /// Interaction logic for LoadSavePopup.xaml
    /// </summary>
    public partial class LoadSavePopup : PopupControl
    {
        public LoadSavePopup()
        {
            InitializeComponent();
        }
    }
}
