/*
 * Creates a PowerSupplyDeviceCreator for one device and solution graph, building a fresh parser,
 * redundancy updater and builder on each call. The services given to the constructor are shared by
 * every creator it makes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.PowerSupplies;
using Cyravex.Text;
using Cyravex.Business.App;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    internal class PowerSupplyDeviceCreatorFactory
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IProductService _productService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IApplicationMode _applicationMode;

        public PowerSupplyDeviceCreatorFactory(IDeviceFactoryService deviceFactoryService, IProductService productService, ITextProvider<string> textProvider, IApplicationMode applicationMode)
        {
            _deviceFactoryService = deviceFactoryService;
            _productService = productService;
            _textProvider = textProvider;
            _applicationMode = applicationMode;
        }

        public PowerSupplyDeviceCreator Create(Device deviceToModify, ISolutionGraph solutionGraph)
        {
            var parser = new PsuAssistantUserSelectionParser(_productService, _applicationMode);
            // This one updater instance goes to both the builder and the creator, so the build
            // step and the later replace command use the same updater.
            var redundancyUpdater = new RedundancyUpdater(_productService, _textProvider);
            var constructor = new PowerSupplyBuilder(_deviceFactoryService, _productService, redundancyUpdater);

            return new PowerSupplyDeviceCreator(constructor, redundancyUpdater, parser, deviceToModify, solutionGraph);
        }
    }
}
