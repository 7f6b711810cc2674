// ConsumersChooserPopup: the popup that assigns consumers to a selectivity module; its XAML layout is not in the tree, so it is a plain popup that shows its view model as content.
using System.Windows.Data;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups
{
    internal class ConsumersChooserPopup : PopupControl
    {
        public ConsumersChooserPopup()
        {
            SetBinding(ContentProperty, new Binding());
        }
    }
}
