/*
 * Accessories chooser shown as a popup; it derives from PopupControl rather than UserControl, and
 * its constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaktionslogik für AccessoriesChooserView.xaml
    /// </summary>
    public partial class AccessoriesChooserView : PopupControl
    {
        public AccessoriesChooserView()
        {
            InitializeComponent();
        }
    }
}
