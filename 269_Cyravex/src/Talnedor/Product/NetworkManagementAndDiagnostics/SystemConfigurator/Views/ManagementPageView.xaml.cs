/*
 * Code-behind for the management page WPF user control; its constructor loads the XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Views
{
    public partial class ManagementPageView : UserControl
    {
        public ManagementPageView()
        {
            InitializeComponent();
        }
    }
}
