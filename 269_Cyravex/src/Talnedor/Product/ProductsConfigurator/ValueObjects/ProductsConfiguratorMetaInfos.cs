/*
 * Bundles the solution graph, the product, locale and text services, the state machine client and
 * the change tracking service in one object that the factory and every action receive. The
 * constructor stores the references as given, without checks.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Transaction;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects
{
    public class ProductsConfiguratorMetaInfos
    {
        public ProductsConfiguratorMetaInfos(ISolutionGraph solutionGraph, IProductService productService,
            ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IStateMachineClientBusiness stateMachineClientBusiness, IChangeTrackingService changeTrackingService)
        {
            SolutionGraph = solutionGraph;
            ProductService = productService;
            LocaleAppComponent = localeAppComponent;
            TextAppComponent = textAppComponent;
            StateMachineClientBusiness = stateMachineClientBusiness;
            ChangeTrackingService = changeTrackingService;
        }

        /// <summary>
        /// Gets ChangeTrackingService
        /// </summary>
        public IChangeTrackingService ChangeTrackingService { get; private set; }

        public ILocaleAppComponent LocaleAppComponent { get; private set; }

        public IProductService ProductService { get; private set; }

        /// <summary>
        /// SelectedDevice and TextAppComponent have public setters, so a change made through one
        /// holder of this instance is seen by every other holder.
        /// </summary>
        public Device SelectedDevice { get; set; }

        public ISolutionGraph SolutionGraph { get; private set; }

        public IStateMachineClientBusiness StateMachineClientBusiness { get; private set; }

        public ITextAppComponent TextAppComponent { get; set; }
    }
}
