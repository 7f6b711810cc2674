using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
{
    /// <summary>
    ///     Interaction logic for MallProductsResultView.xaml
    /// </summary>
    public partial class MallProductsResultView : UserControl
    {
        //########################################################################
        // PUBLIC CONSTRUCTORS
        //########################################################################

        #region public MallProductsResultView()

        /// <summary>
        ///     Initializes a new instance of the <see cref="MallProductsResultView" /> class.
        /// </summary>
        public MallProductsResultView()
        {
            // Loads MallProductsResultView.xaml so the result display exists. Named elements stay
            // null until this call returns, so keep any setup added to this constructor below it.
            InitializeComponent();
        } // MallProductsResultView()

        #endregion
    } // class MallProductsResultView
} // namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
