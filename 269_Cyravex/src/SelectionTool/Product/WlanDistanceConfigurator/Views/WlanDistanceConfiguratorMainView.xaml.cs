namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views
{
    /// <summary>
    /// Interaktionslogik für WlanDistanceConfiguratorMainView.xaml
    /// </summary>
    public partial class WlanDistanceConfiguratorMainView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="WlanDistanceConfiguratorMainView"/>.
        /// </summary>
        public WlanDistanceConfiguratorMainView()
        {
            // InitializeComponent loads the markup compiled from the XAML file, so without it the
            // view shows nothing and its named elements stay null.
            InitializeComponent();
        }
    }
}
