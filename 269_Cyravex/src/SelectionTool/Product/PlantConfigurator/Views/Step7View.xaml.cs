using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for Step7View.xaml
    /// </summary>
    public partial class Step7View : UserControl
    {
        public Step7View()
        {
            // Builds the XAML-defined tree; named elements are null before this call.
            InitializeComponent();
        }
    }
}
