using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Alien.Views
{
    /// <summary>
    /// Interaction logic for DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        /// <summary>
        /// A plain UserControl that only loads its markup.
        /// </summary>
        public DetailsView()
        {
            InitializeComponent();
        }
    }
}
