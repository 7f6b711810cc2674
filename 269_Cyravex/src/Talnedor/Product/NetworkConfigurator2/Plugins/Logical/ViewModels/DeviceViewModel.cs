/*
 * Device view model for the logical network view. Its graphic is looked up with the
 * logical-network image type, falls back to the device type id, and is only built the first time
 * Graphic is read.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator2.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator2.ViewModels;
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical.ViewModels
{
    internal class DeviceViewModel : DeviceViewModelBase
    {
        private readonly Lazy<IGraphicPresenterArea> _graphic;

        public DeviceViewModel(Services services, INetworkConfiguratorPlugin plugin, Device component) : base(plugin, component)
        {
            var graphicParams = new GraphicMetaInfos(services.Graph, services.ProductService, ImageTypes.NetworkLogical)
            {
                FallbackIdentifier = component.DeviceTypeId
            };
            // Lazy defers the factory call until Graphic is first read, and its default
            // thread-safety mode creates the presenter only once.
            _graphic = new Lazy<IGraphicPresenterArea>(() => GraphicPresenterFactory.GetGraphicPresenter(component, graphicParams));
        }

        public override IGraphicPresenterArea Graphic => _graphic.Value;
    }
}
