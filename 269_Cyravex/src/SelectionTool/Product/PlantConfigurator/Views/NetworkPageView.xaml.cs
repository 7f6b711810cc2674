/*
 * WPF user control whose constructor loads the matching XAML; it defines no other members.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for NetworkPageView.xaml
    /// </summary>
    public partial class NetworkPageView : UserControl
    {
        public NetworkPageView()
        {
            InitializeComponent();
        }
    }
}
