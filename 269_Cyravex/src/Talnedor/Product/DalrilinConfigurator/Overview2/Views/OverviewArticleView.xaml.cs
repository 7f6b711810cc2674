/*
 * Code-behind for a user control, whose constructor only builds the controls declared in its
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.Views
{
    /// <summary>
    /// Interaction logic for OverviewArticleView.xaml
    /// </summary>
    public partial class OverviewArticleView : UserControl
    {
        public OverviewArticleView()
        {
            InitializeComponent();
        }
    }
}
