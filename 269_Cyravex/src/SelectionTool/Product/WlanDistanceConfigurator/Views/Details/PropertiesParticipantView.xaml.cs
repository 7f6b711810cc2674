namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for PropertiesParticipantView.xaml
    /// </summary>
    public partial class PropertiesParticipantView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesParticipantView"/> class.
        /// </summary>
        public PropertiesParticipantView()
        {
            // InitializeComponent creates the participant property controls declared in XAML; code
            // using named elements must follow this call.
            InitializeComponent();
        }
    }
}
