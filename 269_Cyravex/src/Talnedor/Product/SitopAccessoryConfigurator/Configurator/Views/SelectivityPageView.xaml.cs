namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.Views
{
    /// <summary>
    /// Interaction logic for SelectivityPageView.xaml
    /// </summary>
    public partial class SelectivityPageView
    {
        /// <summary>
        /// InitializeComponent loads SelectivityPageView.xaml; named fields stay null until it
        /// returns.
        /// </summary>
        public SelectivityPageView()
        {
            InitializeComponent();
        }
    }
}
