using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for AsiUnitView.xaml
    /// </summary>
    public partial class AsiUnitView : UserControl
    {
        public AsiUnitView()
        {
            // Builds the XAML-defined tree; named elements are null before this call.
            InitializeComponent();
        }
    }
}
