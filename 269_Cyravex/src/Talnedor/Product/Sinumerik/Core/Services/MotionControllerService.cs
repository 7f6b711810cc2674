// Puts the chosen controller (PPU/MCU) article into a Sinumerik device's "Ppu" container (missing from the first
// commit), for the device factory and the motion-controller commands.
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Services;

public class MotionControllerService
{
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;

    public MotionControllerService(ISolutionGraph solutionGraph, IProductService productService)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
    }

    /// <summary>
    /// The container holds one controller: an article of the same Mlfb is kept, any other is replaced by a new
    /// article of <paramref name="mlfb"/>. A null Mlfb only empties the container and returns null.
    /// </summary>
    public Article CreateOrChangePpu(ArticleContainer container, string mlfb, Device device)
    {
        var articles = _solutionGraph.GetDirectChildren<Article>(container).ToList();
        var current = articles.FirstOrDefault(a => a.Mlfb == mlfb);

        _solutionGraph.Remove(articles.Where(a => a != current));

        if (current != null || mlfb == null)
        {
            return current;
        }

        var article = SolutionProductHelper.CreateArticle(mlfb, _productService, device.DeviceTypeId);
        article.IsOrder = device.IsOrder;
        ArticleContainerHelper.AddArticles(_solutionGraph, container, [article], true);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, _solutionGraph, _productService);

        return article;
    }
}
