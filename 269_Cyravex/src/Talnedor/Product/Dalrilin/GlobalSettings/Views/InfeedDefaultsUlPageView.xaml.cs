/*
 * WPF user control code-behind with no logic beyond loading its XAML-declared content.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class InfeedDefaultsUlPageView : UserControl
    {
        public InfeedDefaultsUlPageView()
        {
            InitializeComponent();
        }
    }
}
