using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for ImView.xaml
    /// </summary>
    public partial class ImView : UserControl
    {
        public ImView()
        {
            // Builds the XAML-defined tree; named elements are null before this call.
            InitializeComponent();
        }
    }
}
