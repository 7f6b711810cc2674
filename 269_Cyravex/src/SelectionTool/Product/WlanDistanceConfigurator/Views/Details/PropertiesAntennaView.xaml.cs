namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for PropertiesAntennaView.xaml
    /// </summary>
    public partial class PropertiesAntennaView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesAntennaView"/> class.
        /// </summary>
        public PropertiesAntennaView()
        {
            // InitializeComponent creates the antenna property controls declared in XAML; code
            // using named elements must follow this call.
            InitializeComponent();
        }
    }
}
