/*
 * Code-behind for a popup built on PopupControl, with its content declared in XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaction logic for LoadsPopup.xaml
    /// </summary>
    public partial class LoadsPopup : PopupControl
    {
        public LoadsPopup()
        {
            // Loads the XAML markup; without this call the popup would show none of its declared
            // content.
            InitializeComponent();
        }
    }
}
