namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.Views
{
    /// <summary>
    /// Interaction logic for MasterView.xaml
    /// </summary>
    public partial class MasterView
    {
        /// <summary>
        /// InitializeComponent must run first; named XAML elements are null before it.
        /// </summary>
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
