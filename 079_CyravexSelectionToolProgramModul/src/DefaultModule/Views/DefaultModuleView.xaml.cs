/*
 * Code-behind for the default module's XAML view; the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.DefaultModule.Views
{
    /// <summary>
    /// Interaction logic for DefaultModuleView.xaml
    /// </summary>
    public partial class DefaultModuleView : UserControl
    {
        public DefaultModuleView()
        {
            InitializeComponent();
        }
    }
}
