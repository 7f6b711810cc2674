namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Result
{
    /// <summary>
    /// Interaction logic for SummaryView.xaml
    /// </summary>
    public partial class SummaryView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryView"/> class.
        /// </summary>
        public SummaryView()
        {
            // InitializeComponent creates the controls declared in XAML; removing it leaves the
            // summary view with no content.
            InitializeComponent();
        }
    }
}
