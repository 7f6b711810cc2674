namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for PropertiesStretchView.xaml
    /// </summary>
    public partial class PropertiesStretchView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesStretchView"/> class.
        /// </summary>
        public PropertiesStretchView()
        {
            // InitializeComponent creates the controls declared in XAML; code using named elements
            // must run after this call.
            InitializeComponent();
        }
    }
}
