using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Safety.Views
{
    /// <summary>
    ///     Интерактивная логика для MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            // Loads MasterView.xaml, which declares no content, so this view stays empty.
            InitializeComponent();
        }
    }
}
