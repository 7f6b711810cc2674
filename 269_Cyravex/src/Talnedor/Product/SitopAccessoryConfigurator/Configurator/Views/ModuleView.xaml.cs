namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.Views
{
    /// <summary>
    /// Interaction logic for ModuleView.xaml
    /// </summary>
    public partial class ModuleView
    {
        /// <summary>
        /// Loads ModuleView.xaml markup; elements exist only after InitializeComponent returns.
        /// </summary>
        public ModuleView()
        {
            InitializeComponent();
        }
    }
}
