using System.Windows;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Resources
{
    /// <summary>
    /// Interaction logic for Resources.xaml
    /// </summary>
    public partial class Resources
    {
        /// <summary>
        /// Empty constructor for the XAML resource dictionary class.
        /// </summary>
        public Resources()
        {
        }
    }
}
