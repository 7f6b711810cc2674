/*
 * Code-behind for a NavigatableView whose constructor only loads the element tree declared in the
 * paired XAML.
 */
using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.Motor.UI.Frontend.Alien.Views
{
    /// <summary>
    /// Interaction logic for DimensioningView.xaml
    /// </summary>
    public partial class DimensioningView : NavigatableView
    {
        public DimensioningView()
        {
            InitializeComponent();
        }
    }
}
