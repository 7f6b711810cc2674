using System.Windows;

namespace Cyravex.Talnedor.Product.TstCloudTransfer.Themes
{
    /// <summary>
    /// Interaction logic for Generic.xaml
    /// </summary>
    public partial class Generic : ResourceDictionary
    {
        /// <summary>
        /// Empty constructor; the resources are loaded from the XAML part of this partial class.
        /// </summary>
        public Generic()
        {
        }
    }
}
