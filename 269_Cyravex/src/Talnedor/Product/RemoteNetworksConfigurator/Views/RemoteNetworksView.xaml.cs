/*
 * WPF code-behind adding no behavior; the layout comes from the XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Views
{
    /// <summary>
    /// Interaction logic for <code>RemoteNetworksView.xaml</code>.
    /// </summary>
    public partial class RemoteNetworksView : UserControl
    {
        public RemoteNetworksView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
