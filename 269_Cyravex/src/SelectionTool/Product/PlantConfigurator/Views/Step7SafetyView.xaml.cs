/*
 * Code-behind for a WPF user control that adds no logic to what its XAML declares.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for Step7SafetyView.xaml
    /// </summary>
    public partial class Step7SafetyView : UserControl
    {
        public Step7SafetyView()
        {
            InitializeComponent();
        }
    }
}
