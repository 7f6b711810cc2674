using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
{
    /// <summary>
    /// Interaktionslogik für GroupedArticlesView.xaml
    /// </summary>
    public partial class GroupedArticlesView : UserControl
    {
        //########################################################################
        // PUBLIC CONSTRUCTORS
        //########################################################################
        #region public GroupedArticlesView()
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupedArticlesView"/> class.
        /// </summary>
        public GroupedArticlesView()
        {
            // Builds the grouped article list from GroupedArticlesView.xaml. Until this runs, the
            // control has no content and its named elements are null, so code that uses them must
            // follow this call.
            InitializeComponent();
        } // GroupedArticlesView()
        #endregion
    } // class GroupedArticlesView
} // namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Views
