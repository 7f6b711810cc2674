/*
 * Bundles the product service and the solution graph into one object for plugins. Both are set
 * once in the constructor and exposed read-only.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins
{
    class Services
    {
        public Services(IProductService productService, ISolutionGraph graph)
        {
            ProductService = productService;
            Graph = graph;
        }

        public ISolutionGraph Graph { get; }

        public IProductService ProductService { get; }
    }
}
