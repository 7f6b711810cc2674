namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectWlanDistanceConfiguratorDetailsView.xaml
    /// </summary>
    public partial class SelectWlanDistanceConfiguratorDetailsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectWlanDistanceConfiguratorDetailsView"/> class.
        /// </summary>
        public SelectWlanDistanceConfiguratorDetailsView()
        {
            // InitializeComponent loads the markup compiled from the XAML file; named elements
            // exist only once it has run, so later setup must follow it.
            InitializeComponent();
        }
    }
}
