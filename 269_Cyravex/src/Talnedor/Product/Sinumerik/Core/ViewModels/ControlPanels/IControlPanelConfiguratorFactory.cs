/*
 * Builds a catalog configurator for control panels that is bound to the given device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels
{
    internal interface IControlPanelConfiguratorFactory
    {
        CatalogConfigurator ControlPanelConfiguratorFor(Device device);
    }
}
