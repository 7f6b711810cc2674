namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.Views
{
    /// <summary>
    /// Interaction logic for OverviewPageView.xaml
    /// </summary>
    public partial class OverviewPageView
    {
        /// <summary>
        /// InitializeComponent builds the XAML tree; code touching named elements must follow it.
        /// </summary>
        public OverviewPageView()
        {
            InitializeComponent();
        }
    }
}
