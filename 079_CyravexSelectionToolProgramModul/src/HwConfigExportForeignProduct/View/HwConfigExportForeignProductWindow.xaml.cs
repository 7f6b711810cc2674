/*
 * Code-behind for the modal export window, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.View
{
    public partial class HwConfigExportForeignProductWindow : Window
    {

        public HwConfigExportForeignProductWindow()
        {
            InitializeComponent();    
        }
    }
}
