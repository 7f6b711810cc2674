/*
 * Holds the product, solution graph, locale, settings and device factory services given to the
 * constructor and exposes them as get-only properties. Every accessor built from one instance
 * therefore shares the same set. The class is abstract, so a derived class has to supply these
 * services.
 */
using Cyravex.Plugin;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    public abstract class GraphAccessorServices : IGraphAccessorServices
    {
        protected GraphAccessorServices(IProductService productService, ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, IDeviceFactoryService factoryService)
        {
            ProductService = productService;
            SolutionGraph = solutionGraph;
            LocaleAppComponent = localeAppComponent;
            AppSettings = appSettings;
            DeviceFactoryService = factoryService;
        }

        public IAppSettings AppSettings { get; }
        public IDeviceFactoryService DeviceFactoryService { get; }
        public ILocaleAppComponent LocaleAppComponent { get; }
        public IProductService ProductService { get; }
        public ISolutionGraph SolutionGraph { get; }
    }
}
