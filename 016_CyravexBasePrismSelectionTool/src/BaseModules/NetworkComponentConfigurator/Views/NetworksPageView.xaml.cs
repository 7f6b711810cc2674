/*
 * Code-behind for a WPF user control; the constructor loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Views
{
    public partial class NetworksPageView : UserControl
    {
        public NetworksPageView()
        {
            InitializeComponent();
        }
    }
}
