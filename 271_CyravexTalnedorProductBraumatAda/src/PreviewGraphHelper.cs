/*
 * Provides a new untracked graph for previews and lists every article of a device as read-only
 * plugin accessors.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public static class PreviewGraphHelper
{
    public static IGraph Create() => UntrackedGraphFactory.Create();

    public static IEnumerable<IReadOnlyArticle> GetAllArticles(IResolver resolver, IReadOnlyGraph graph,
        IReadOnlyDevice device)
    {
        var nativeGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        var nativeDevice = nativeGraph.GetIdentifiable<Device>(device.Id);
        var articles = nativeDevice.GetArticlesAll<Article>(nativeGraph);
        var graphAccessorFactory = resolver.Resolve<IPluginGraphAccessorFactory>();

        // Select is lazy, so accessors are created only as the result is enumerated, against the
        // graph as it is at that time.
        return articles.Select(a => graphAccessorFactory.CreateAccessor<IReadOnlyArticle>(a));
    }
}
