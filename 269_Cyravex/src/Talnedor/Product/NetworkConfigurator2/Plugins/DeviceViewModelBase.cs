/*
 * Abstract base for plugin view models that pass a plugin and component to the network-component
 * base unchanged, and require each concrete subclass to supply a graphic presenter area.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
    using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;

    internal abstract class DeviceViewModelBase : NetworkComponentViewModel
    {
        /// <summary>
        /// Adds no state or checks of its own; both arguments go straight to the base constructor.
        /// </summary>
        protected DeviceViewModelBase(INetworkConfiguratorPlugin plugin, Identifiable component)
            : base(plugin, component)
        {
        }

        /// <summary>
        /// Abstract with only a getter, so each subclass decides how its area is built.
        /// </summary>
        public abstract IGraphicPresenterArea Graphic { get; }
    }
}
