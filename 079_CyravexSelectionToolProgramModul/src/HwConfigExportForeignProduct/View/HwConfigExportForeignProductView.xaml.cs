/*
 * Code-behind for the export dialog's user control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.View
{
    /// <summary>
    /// Interaction logic for HwConfigExportForeignProductView.xaml
    /// </summary>
    public partial class HwConfigExportForeignProductView : UserControl
    {
        public HwConfigExportForeignProductView()
        {
            InitializeComponent();
        }
    }
}
