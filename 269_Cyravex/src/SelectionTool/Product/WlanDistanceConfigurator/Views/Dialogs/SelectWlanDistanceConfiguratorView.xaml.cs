namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectWlanDistanceConfiguratorView.xaml
    /// </summary>
    public partial class SelectWlanDistanceConfiguratorView : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectWlanDistanceConfiguratorView"/> class.
        /// </summary>
        public SelectWlanDistanceConfiguratorView()
        {
            // InitializeComponent loads the window's XAML content and properties; without it the
            // window would open with no content.
            InitializeComponent();
        }
    }
}
