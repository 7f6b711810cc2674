// ArticleNetworkInterfacePositionExtensions: plugs a network interface into an article at a given position (missing
// from the first commit; the GSD import and the AutomationML device import add interfaces so).
namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    public static class ArticleNetworkInterfacePositionExtensions
    {
        public static void Add(this Article article, Network.NetworkInterface networkInterface, ISolutionGraph graph, int positionInArticle)
        {
            networkInterface.PositionInArticle = positionInArticle;
            article.Add(networkInterface, graph);
        }
    }
}
