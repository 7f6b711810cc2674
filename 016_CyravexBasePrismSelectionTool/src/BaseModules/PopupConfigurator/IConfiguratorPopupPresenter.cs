/*
 * Opens the configurator popup for a device in a given mode, either modally with a returned result
 * or non-modally with a close callback.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator
{
    using Business.SelectionTool.Model;
    using Cyravex.Windows.Prism.Popup;

    public interface IConfiguratorPopupPresenter
    {
        PopupResult OpenModal(Device device, AssistantMode mode);
        void Open(Device device, AssistantMode mode, System.Action closeCallback);
    }
}
