namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.Views
{
    /// <summary>
    /// Interaction logic for RedundancyPageView.xaml
    /// </summary>
    public partial class RedundancyPageView
    {
        /// <summary>
        /// Any logic touching named controls belongs after InitializeComponent, never before it.
        /// </summary>
        public RedundancyPageView()
        {
            InitializeComponent();
        }
    }
}
