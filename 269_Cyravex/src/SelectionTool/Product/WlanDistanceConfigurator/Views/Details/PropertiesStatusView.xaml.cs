namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for PropertiesStatusView.xaml
    /// </summary>
    public partial class PropertiesStatusView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesStatusView"/> class.
        /// </summary>
        public PropertiesStatusView()
        {
            // InitializeComponent creates the status controls declared in XAML; code using named
            // elements must follow this call.
            InitializeComponent();
        }
    }
}
