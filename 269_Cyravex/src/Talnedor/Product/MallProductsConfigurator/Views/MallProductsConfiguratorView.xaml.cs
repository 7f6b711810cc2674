using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
{
    /// <summary>
    /// Interaktionslogik für MallProductsConfiguratorView.xaml
    /// </summary>
    public partial class MallProductsConfiguratorView
    {
        //########################################################################
        // PUBLIC CONSTRUCTORS
        //########################################################################
        #region public MallProductsConfiguratorView()
        /// <summary>
        /// Initializes a new instance of the <see cref="MallProductsConfiguratorView"/> class.
        /// </summary>
        public MallProductsConfiguratorView()
        {
            // Creates the elements declared in MallProductsConfiguratorView.xaml, including the
            // bordered configuration area. Anything that reads or changes those elements must run
            // after this line, or it finds them null.
            InitializeComponent();
        } // MallProductsConfiguratorView()
        #endregion
    } // partial class MallProductsConfiguratorView
} // namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
