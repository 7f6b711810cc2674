/*
 * Creates the data provider for one Sinumerik device type and passes along the product,
 * localization and motion-control accessor services it was built with. CreateSinumerikDataProvider
 * maps a device type id string to one of four typed creators. Each call builds a new provider
 * instance.
 */
using System;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data
{
    internal class SinumerikDataProviderFactory : ISinumerikDataProviderFactory
    {
        private readonly IProductService _productService;
        private readonly ILocalizationService _localizationService;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;

        public SinumerikDataProviderFactory(IProductService productService, IMotionControlAccessorProvider motionControlAccessorProvider, ILocalizationService localizationService)
        {
            _productService = productService;
            _localizationService = localizationService;
            _motionControlAccessorProvider = motionControlAccessorProvider;
        }

        public ISinumerikDataProvider CreateSinumerikDataProvider(string deviceTypeId)
        {
            // Ids must match exactly, including case; any other value, null included, throws an
            // ArgumentException without a message. The four ids are the same ones
            // SinumerikFactoryPlugin advertises, and SinumerikDeviceFactory reaches this switch
            // through CanAddArticle.
            return deviceTypeId switch
            {
                "Sinumerik808DAdvanced" => CreateSinumerik808DataProvider(),
                "Sinumerik828D"         => CreateSinumerik828DDataProvider(),
                "SinumerikOne"          => CreateSinumerikOneDataProvider(),
                "SinumerikMc"           => CreateSinumerikMcDataProvider(),
                _                       => throw new ArgumentException()
            };
        }

        public ISinumerikOneDataProvider CreateSinumerikOneDataProvider()
        {
            return new SinumerikOneDataProvider(_productService, _localizationService, _motionControlAccessorProvider);
        }

        public ISinumerik828DDataProvider CreateSinumerik828DDataProvider()
        {
            // Each 828D provider gets its own CncSoftwareFilterLoader instance; no other provider
            // takes a loader.
            var cncSoftwareFilterLoader = new CncSoftwareFilterLoader();
            return new Sinumerik828DDataProvider(_productService, _localizationService, _motionControlAccessorProvider, cncSoftwareFilterLoader);
        }

        public ISinumerik808DataProvider CreateSinumerik808DataProvider()
        {
            // The 808D provider takes only the product and localization services and is not given
            // the motion-control accessor provider.
            return new Sinumerik808DataProvider(_productService, _localizationService);
        }

        public ISinumerikMcDataProvider CreateSinumerikMcDataProvider()
        {
            // The MC provider takes the accessor provider before the localization service, which
            // is the reverse of the One and 828D constructors, so keep this order when editing.
            return new SinumerikMcDataProvider(_productService, _motionControlAccessorProvider, _localizationService);
        }
    }
}
