// IPsuAssistantPresenter: opens the power-supply assistant for a device (PSU configurator, network configurator).
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant
{
    public interface IPsuAssistantPresenter : IConfiguratorPopupPresenter
    {
    }
}
