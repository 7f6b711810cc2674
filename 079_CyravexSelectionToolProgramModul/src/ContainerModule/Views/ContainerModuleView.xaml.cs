/*
 * Code-behind for the container module's XAML view; the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.ContainerModule.Views
{
    /// <summary>
    /// Interaction logic for ContainerModuleView.xaml
    /// </summary>
    public partial class ContainerModuleView : UserControl
    {
        public ContainerModuleView()
        {
            InitializeComponent();
        }
    }
}
