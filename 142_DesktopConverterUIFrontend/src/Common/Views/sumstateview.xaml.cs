using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for SumStateView.xaml
    /// </summary>
    public partial class SumStateView : UserControl
    {
        /// <summary>
        /// Loads SumStateView.xaml; the overall status is shown by the markup alone.
        /// </summary>
        public SumStateView()
        {
            InitializeComponent();
        }
    }
}
