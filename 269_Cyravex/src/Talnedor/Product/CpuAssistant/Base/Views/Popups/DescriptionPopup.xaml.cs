/*
 * Description popup view derived from PopupControl; construction just builds its element tree from
 * the matching XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaktionslogik für DescriptionPopup.xaml
    /// </summary>
    public partial class DescriptionPopup : PopupControl
    {
        public DescriptionPopup()
        {
            InitializeComponent();
        }
    }
}
