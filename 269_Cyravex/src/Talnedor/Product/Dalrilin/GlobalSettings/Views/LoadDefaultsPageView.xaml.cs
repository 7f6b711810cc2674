/*
 * Code-behind for a WPF user control whose visuals and bindings live entirely in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class LoadDefaultsPageView : UserControl
    {
        public LoadDefaultsPageView()
        {
            InitializeComponent();
        }
    }
}
