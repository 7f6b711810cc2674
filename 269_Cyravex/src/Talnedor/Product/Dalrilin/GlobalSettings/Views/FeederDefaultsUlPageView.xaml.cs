/*
 * WPF user control code-behind; the constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class FeederDefaultsUlPageView : UserControl
    {
        public FeederDefaultsUlPageView()
        {
            InitializeComponent();
        }
    }
}
