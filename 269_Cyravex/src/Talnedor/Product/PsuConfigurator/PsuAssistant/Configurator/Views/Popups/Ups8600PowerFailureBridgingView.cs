// Ups8600PowerFailureBridgingView: the SITOP PSU8600 UPS/buffer selection popup; its XAML layout is not in the tree, so it is a plain popup that shows its view model as content.
using System.Windows.Data;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups
{
    internal class Ups8600PowerFailureBridgingView : PopupControl
    {
        public Ups8600PowerFailureBridgingView()
        {
            SetBinding(ContentProperty, new Binding());
        }
    }
}
