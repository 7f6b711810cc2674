/*
 * Bundles the services that Sidoor views and rules need into one IServiceContainer. Every property
 * except ProductData is the injected instance itself. ProductData is built here from the product
 * service, locale component and feature service; the last two are not exposed as properties.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sidoor.Data;

namespace Cyravex.Talnedor.Product.Sidoor.Core
{
    using ConfigurationValidation;

    internal class ServiceContainer : IServiceContainer
    {
        public ServiceContainer(IProductService productService, 
            IStateMachineClientBusiness businessStateMachineClient, 
            ISolutionGraph solutionGraph, 
            IAccessoryTypeService accessoryTypeService,
            ISidoorValidator validator,
            ITextProvider<string> textProvider,
            ILocaleAppComponent localeAppComponent,
            IFeatureService featureService,
            IDeviceSelector deviceSelector)
        {
            ProductService = productService;
            BusinessStateMachineClient = businessStateMachineClient;
            SolutionGraph = solutionGraph;
            AccessoryTypeService = accessoryTypeService;
            Validator = validator;
            TextProvider = textProvider;
            DeviceSelector = deviceSelector;
            // Built per container rather than injected, so the locale and feature services reach
            // callers only through this object.
            ProductData = new TstProductData(productService, localeAppComponent, featureService);
        }

        public ITextProvider<string> TextProvider { get; }
        public ISidoorValidator Validator { get; }
        public IAccessoryTypeService AccessoryTypeService { get; }
        public IStateMachineClientBusiness BusinessStateMachineClient { get; }
        public IDeviceSelector DeviceSelector { get; }
        public IProductService ProductService { get; }
        public ISolutionGraph SolutionGraph { get; }
        public IProductData ProductData { get; }
    }
}
