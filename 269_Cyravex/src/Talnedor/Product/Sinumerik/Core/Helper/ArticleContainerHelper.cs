/*
 * Finds a device's article container of the given type among its direct children in the graph and
 * creates one only when none exists; if several match, the first the graph returns is used.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Helper
{
    public static class ArticleContainerHelper
    {
        public static ArticleContainer GetContainer(ISolutionGraph graph, Device device, string containerType)
        {
            return graph.GetDirectChildren<ArticleContainer>(device).FirstOrDefault(c => c.ContainerType == containerType);
        }

        public static ArticleContainer GetOrCreateContainer(ISolutionGraph graph, Device device, string containerType)
        {
            var container = GetContainer(graph, device, containerType);

            return container ?? device.CreateArticleContainer(graph, containerType);
        }
    }
}
