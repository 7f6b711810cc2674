/*
 * Finds the controller article that serves a given article in the solution graph. It resolves the
 * article's parent device and scans every article plugged into that device's racks. A CPU found
 * there is returned directly. If there is no CPU but an interface module exists, the device's
 * current IO controller is looked up and the first CPU in its racks is returned. Each failed step
 * returns null instead of throwing. Group membership is decided by the product service from each
 * article's Mlfb.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using System.Linq;
using IProfinetService = Cyravex.Plugin.IProfinetService;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Profinet
{
    internal class ProfinetService : IProfinetService
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        public ProfinetService(ISolutionGraph solutionGraph, IGraphAccessorServices graphAccessorServices, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _productService = productService;
            _articleAccessorFactory = new ArticleAccessorFactory(graphAccessorServices);
        }

        public IArticle GetControllerAssociatedTo(IArticle article)
        {
            // The cast assumes the passed article is also an IReadOnlyAccessor and throws
            // InvalidCastException otherwise; its Id maps the plugin-facing article back to its
            // graph node.
            var identifiable = _solutionGraph.GetIdentifiable<Article>(((IReadOnlyAccessor) article).Id);
            var device = _solutionGraph.GetParent<Device>(identifiable);
            if (device == null)
            {
                return null;
            }

            var articles = device.GetArticlesAllPluggedInRacks<Article>(_solutionGraph).ToList();
            if (!articles.Any())
            {
                return null;
            }

            // When both kinds are present the CPU wins. The interface module is only used to
            // decide whether the IO-controller lookup below is worth doing.
            var cpu = articles.Where(IsCpu).FirstOrDefault();
            var im = articles.Where(IsIm).FirstOrDefault();
            if (cpu == null && im == null)
            {
                return null;
            }

            if (cpu != null)
            {
                return _articleAccessorFactory.GetArticleAccessor(cpu);
            }

            var ioController = IoControllerHelper.GetCurrentIoController(_solutionGraph, _productService, device);
            if (ioController == null)
            {
                return null;
            }

            var ioControllerArticles = ioController.GetArticlesAllPluggedInRacks<Article>(_solutionGraph).ToList();

            // Only CPUs count on the IO controller side; an interface module found there is not
            // followed further, so the search stops after this one hop.
            var controller = ioControllerArticles.Where(IsCpu).FirstOrDefault();

            if (controller == null)
            {
                return null;
            }

            return _articleAccessorFactory.GetArticleAccessor(controller);
        }

        private bool IsCpu(Article a)
        {
            return _productService.IsMemberOfArticleGroup(a.Mlfb, "Cpu");
        }

        private bool IsIm(Article a)
        {
            return _productService.IsMemberOfArticleGroup(a.Mlfb, "Interfacemodule");
        }
    }
}
