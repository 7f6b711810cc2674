namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for PropertiesSettingsView.xaml
    /// </summary>
    public partial class PropertiesSettingsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesSettingsView"/> class.
        /// </summary>
        public PropertiesSettingsView()
        {
            // InitializeComponent creates the settings controls declared in XAML; code using named
            // elements must follow this call.
            InitializeComponent();
        }
    }
}
