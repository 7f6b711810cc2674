/*
 * WPF user control; its constructor calls InitializeComponent to build the XAML-declared layout.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Views
{
    public partial class LoadDefaultsIecPageView : UserControl
    {
        public LoadDefaultsIecPageView()
        {
            InitializeComponent();
        }
    }
}
