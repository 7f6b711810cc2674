/*
 * Bundles the services that the configurator helpers need into one value, so that each helper
 * takes a single argument. Most properties are fixed at construction.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects
{
    /// <summary>
    ///     Use this for proper meta infos but feel free if you don't need this.
    /// </summary>
    public class SimaticNetSoftwareConfiguratorMetaInfos
    {
        public SimaticNetSoftwareConfiguratorMetaInfos(ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, IStateMachineClientBusiness businessStateMachineClient,
                                                       IProductService productService)
        {
            SolutionGraph = solutionGraph;
            LocaleAppComponent = localeAppComponent;
            BusinessStateMachineClient = businessStateMachineClient;
            ProductService = productService;
        }

        public IStateMachineClientBusiness BusinessStateMachineClient { get; }

        /// <summary>
        /// ProductService alone has a public setter, so it can be replaced after construction, and
        /// the helpers pick up the replacement on their next call.
        /// </summary>
        public IProductService ProductService { get; set; }

        public ILocaleAppComponent LocaleAppComponent { get; }

        public ISolutionGraph SolutionGraph { get; }
    }
}
