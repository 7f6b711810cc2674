// The device-factory plug-in of the Dalrilin devices (missing from the tree; the shell registers it by name): a Dalrilin
// device factory over the device type's data file, keeping its selections on the device that it creates.
using System.Collections.Generic;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.DeviceFactory;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Factory
{
    public class DalrilinFactoryPlugin : IDeviceFactoryPlugin
    {
        private readonly IDevicePersistence _devicePersistence;
        private readonly IFeatureService _featureService;
        private readonly IFilterValueSerializer _filterValueSerializer;
        private readonly IProductService _productService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IXmlResourceService _xmlResourceService;

        public DalrilinFactoryPlugin(IProductService productService, IXmlResourceService xmlResourceService, IFeatureService featureService,
                                     IDevicePersistence devicePersistence, IFilterValueSerializer filterValueSerializer, ITextProvider<string> textProvider)
        {
            _productService = productService;
            _xmlResourceService = xmlResourceService;
            _featureService = featureService;
            _devicePersistence = devicePersistence;
            _filterValueSerializer = filterValueSerializer;
            _textProvider = textProvider;
        }

        public IEnumerable<string> SupportedDeviceTypes => DeviceTypes.Dalrilin.All;

        /// <summary>The device type's data is read from "Dalrilin/&lt;device type&gt;.xml" of the program's data, as the configurator reads it.</summary>
        public IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, string deviceType)
        {
            var data = new DataLoader(_xmlResourceService.GetLocation(deviceType + ".xml", "Dalrilin"), deviceType, _featureService);
            // The persistence gets its device when the factory creates it (InitTargetDevice).
            var persistence = new DalrilinPersistence(_devicePersistence, _filterValueSerializer, null);
            return new DalrilinDeviceFactory(solutionGraph, persistence, data, new DalrilinProductData(data, _productService, _textProvider), deviceType);
        }
    }
}
