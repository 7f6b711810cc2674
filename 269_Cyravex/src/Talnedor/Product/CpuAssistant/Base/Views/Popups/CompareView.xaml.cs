/*
 * Comparison popup view derived from PopupControl; its constructor only builds the layout defined
 * in the matching XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaktionslogik für CompareView.xaml
    /// </summary>
    public partial class CompareView : PopupControl
    {
        public CompareView()
        {
            InitializeComponent();
        }
    }
}
