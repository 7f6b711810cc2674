/*
 * Registers device factories for the four Sinumerik device types. Each GetDeviceFactory call
 * builds a new data provider factory with a new LocalizationService, then a new
 * SinumerikDeviceFactory for the requested type. Both share the product service and accessor
 * provider given to the plugin.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

// ReSharper disable ConvertClosureToMethodGroup

namespace Cyravex.Talnedor.Product.Sinumerik.Core.DeviceFactory
{
    public class SinumerikFactoryPlugin : IDeviceFactoryPlugin
    {
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly IProductService                _productService;
        /// <summary>
        /// These ids must match the cases in SinumerikDataProviderFactory, because the device
        /// factory resolves its data provider from the same string.
        /// </summary>
        private static readonly string[] SinumerikDeviceTypes = new[] { "SinumerikOne", "SinumerikMc", "Sinumerik828D", "Sinumerik808DAdvanced" }; 

        public SinumerikFactoryPlugin(IProductService productService, IMotionControlAccessorProvider motionControlAccessorProvider)
        {
            _productService    = productService;
            _motionControlAccessorProvider = motionControlAccessorProvider;
        }

        public IEnumerable<string> SupportedDeviceTypes => SinumerikDeviceTypes;

        /// <summary>
        /// The deviceType is not checked here; an unknown type fails only later, when CanAddArticle
        /// asks the provider factory.
        /// </summary>
        public IDeviceFactory GetDeviceFactory(Business.SelectionTool.Model.ISolutionGraph solutionGraph, string deviceType)
        {
            var dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, new LocalizationService());
            return new SinumerikDeviceFactory(solutionGraph, deviceType, _productService, _motionControlAccessorProvider, dataProviderFactory);
        }
    }

}
