using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Alien.Views
{
    /// <summary>
    /// Interaction logic for MotorDataView.xaml
    /// </summary>
    public partial class MotorDataView : UserControl
    {
        /// <summary>
        /// A plain UserControl that only loads its markup.
        /// </summary>
        public MotorDataView()
        {
            InitializeComponent();
        }
    }
}
