// BufferModuleConfigurationPopupView: the buffer-module configuration popup; its XAML layout is not in the tree, so it is a plain popup that shows its view model as content.
using System.Windows.Data;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups
{
    internal class BufferModuleConfigurationPopupView : PopupControl
    {
        public BufferModuleConfigurationPopupView()
        {
            SetBinding(ContentProperty, new Binding());
        }
    }
}
