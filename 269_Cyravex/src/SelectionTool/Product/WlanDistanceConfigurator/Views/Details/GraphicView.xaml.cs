namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Views.Details
{
    /// <summary>
    /// Interaction logic for GraphicView.xaml
    /// </summary>
    public partial class GraphicView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicView"/> class.
        /// </summary>
        public GraphicView()
        {
            // InitializeComponent builds the graphic's element tree from XAML; named elements are
            // null before this call.
            InitializeComponent();
        }
    }
}
