namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Result
{
    /// <summary>
    /// Interaction logic for ResultObjectView.xaml
    /// </summary>
    public partial class ResultObjectView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultObjectView"/> class.
        /// </summary>
        public ResultObjectView()
        {
            // InitializeComponent builds the element tree declared in the XAML file; any code
            // touching named elements must run after it.
            InitializeComponent();
        }
    }
}
