/*
 * Picks the accessor to wrap a graph entity or the whole graph. CreateReadAccessor and
 * CreateWriteAccessor both wrap the solution graph held by the given services. ReadOnly and
 * Writable switch on the entity's runtime type and return null for types they do not know.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal class GraphAccessorFactory : IGraphAccessorFactory
{
    public IReadOnlyGraph CreateReadAccessor(IGraphAccessorServices graphServices)
    {
        return new ReadOnlyGraphAccessor(graphServices, graphServices.SolutionGraph);
    }

    public IGraph CreateWriteAccessor(IGraphAccessorServices graphServices)
    {
        return new GraphAccessor(graphServices, graphServices.SolutionGraph);
    }

    public IReadOnlyAccessor ReadOnly(IGraphAccessorServices graphServices, Identifiable identifiable)
    {
        // Switch arms are tested top to bottom, so an entity matching more than one pattern gets
        // the first listed accessor. Reporting identifiables have a read-only wrapper here only;
        // Writable returns null for them.
        return identifiable switch
        {
            Business.SelectionTool.Model.Article article => new ArticleAccessorFactory(graphServices).GetReadOnlyArticleAccessor(article),
            ArticleContainer ac => new ReadOnlyArticleContainerAccessor(graphServices, ac),
            Device device => new ReadOnlyDeviceAccessor(graphServices, device),
            ExtensibleGroup eGroup => new ReadOnlyExtensibleGroupAccessor(graphServices, eGroup),
            Project project => new ReadOnlyGroupAccessor(graphServices, project),
            Network network => new ReadOnlyNetworkAccessor(graphServices, network),
            NetworkInterface dniEntity => new ReadOnlyNetworkInterfaceAccessor(graphServices, dniEntity),
            IReportingIdentifiable reportingIdentifiable => new ReportingIdentifiable(identifiable),
            _ => null
        };
    }

    /// <summary>
    /// Has the same entity kinds and order as ReadOnly, minus the reporting case.
    /// </summary>
    public IAccessor Writable(IGraphAccessorServices graphServices, Identifiable identifiable)
    {
        return identifiable switch
        {
            Business.SelectionTool.Model.Article article => new ArticleAccessorFactory(graphServices).GetArticleAccessor(article),
            ArticleContainer ac => new ArticleContainerAccessor(graphServices, ac),
            Device device => new DeviceAccessor(graphServices, device),
            ExtensibleGroup eGroup => new ExtensibleGroupAccessor(graphServices, eGroup),
            Project project => new GroupAccessor(graphServices, project),
            Network port => new NetworkAccessor(graphServices, port),
            NetworkInterface dniEntity => new NetworkInterfaceAccessor(graphServices, dniEntity),
            _ => null
        };
    }
}
