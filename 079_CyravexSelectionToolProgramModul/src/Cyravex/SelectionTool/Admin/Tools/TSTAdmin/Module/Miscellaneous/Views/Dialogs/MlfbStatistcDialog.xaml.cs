/*
 * Code-behind for a WPF window dialog; its constructor only loads the layout defined in the
 * matching XAML.
 */
using System.Windows;

namespace Cyravex.SelectionTool.Admin.Tools.TSTAdmin.Module.Miscellaneous.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for MlfbStatistcDialog.xaml
    /// </summary>
    public partial class MlfbStatistcDialog : Window
    {
        public MlfbStatistcDialog()
        {
            InitializeComponent();
        }
    }
}
