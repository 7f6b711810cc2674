/*
 * WPF user control whose constructor only builds its content from the paired XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class InfeedDefaultsIecPageView : UserControl
    {
        public InfeedDefaultsIecPageView()
        {
            InitializeComponent();
        }
    }
}
