using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
{
    /// <summary>
    /// Interaction logic for MallProductsPopup.xaml
    /// </summary>
    public partial class MallProductsPopup
    {
        //########################################################################
        // PUBLIC CONSTRUCTORS
        //########################################################################
        #region public MallProductsPopup()
        /// <summary>
        /// Initializes a new instance of the <see cref="MallProductsPopup"/> class.
        /// </summary>
        public MallProductsPopup()
        {
            // Loads the markup of MallProductsPopup.xaml and builds its element tree. Named
            // elements and bindings declared there exist only after this call, so any setup code
            // must come after it.
            InitializeComponent();
        } // MallProductsPopup()
        #endregion
    } // class MallProductsPopup
} // namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
