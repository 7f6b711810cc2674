/*
 * WPF code-behind with no logic beyond constructing this control from its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Views
{
    /// <summary>
    /// Interaction logic for <code>SystemPageView.xaml</code>.
    /// </summary>
    public partial class SystemPageView : UserControl
    {
        public SystemPageView()
        {
            // Generated loader for the markup.
            InitializeComponent();
        }
    }
}
