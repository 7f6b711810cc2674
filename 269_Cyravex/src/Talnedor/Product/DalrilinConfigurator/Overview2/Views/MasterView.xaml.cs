/*
 * Code-behind for a user control, whose constructor only builds the controls its markup declares.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.Views
{
    /// <summary>
    /// Interaction logic for MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
