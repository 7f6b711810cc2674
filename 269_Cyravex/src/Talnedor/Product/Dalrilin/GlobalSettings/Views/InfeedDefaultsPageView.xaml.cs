/*
 * Code-behind of a WPF user control; all its content comes from XAML via InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class InfeedDefaultsPageView : UserControl
    {
        public InfeedDefaultsPageView()
        {
            InitializeComponent();
        }
    }
}
