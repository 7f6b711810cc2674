// PsuAssistantPopupView: the popup that hosts the power-supply assistant; its XAML layout is not in the tree, so it
// is a plain popup whose content is the assistant view model (shown through the assistant's data templates).
using System.Windows.Data;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups
{
    internal class PsuAssistantPopupView : PopupControl
    {
        public PsuAssistantPopupView()
        {
            SetBinding(ContentProperty, new Binding("Assistant"));
        }
    }
}
