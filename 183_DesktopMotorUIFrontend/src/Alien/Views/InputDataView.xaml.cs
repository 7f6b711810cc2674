using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Alien.Views
{
    /// <summary>
    /// Interaction logic for InputDataView.xaml
    /// </summary>
    public partial class InputDataView : UserControl
    {
        /// <summary>
        /// A plain UserControl that only loads its markup.
        /// </summary>
        public InputDataView()
        {
            InitializeComponent();
        }
    }
}
