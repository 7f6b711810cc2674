namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Result
{
    /// <summary>
    /// Interaction logic for ResultView.xaml
    /// </summary>
    public partial class ResultView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultView"/> class.
        /// </summary>
        public ResultView()
        {
            // InitializeComponent creates the controls declared in XAML; named elements are null
            // before this call returns.
            InitializeComponent();
        }
    }
}
