/*
 * Code-behind for a WPF user control whose layout comes entirely from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
