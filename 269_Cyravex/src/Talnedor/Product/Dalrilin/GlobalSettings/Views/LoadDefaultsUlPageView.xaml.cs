/*
 * WPF user control code-behind; the constructor only loads the markup from the paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class LoadDefaultsUlPageView : UserControl
    {
        public LoadDefaultsUlPageView()
        {
            InitializeComponent();
        }
    }
}
