/*
 * Explores a solution's network. It holds optional article and interface filters and passes them,
 * with itself, to the iterators it returns for walks and ring searches. ConnectedPorts steps
 * across physical connections, and RelevantArticlesOfNetworkInterface turns an interface into the
 * articles that count as reached. Base iterators call back into both. PrettyPrint renders ring
 * results as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Business.SelectionTool.Specific.Network;

public class NetworkExplorer
{
    /// <summary>
    /// Null means no filter, and the public getters then return a predicate that accepts
    /// everything, so callers can always invoke them.
    /// </summary>
    private Func<NetworkInterface, bool>? _networkInterfaceFilter;
    private Func<Article, bool>? _articleFilter;

    public Func<NetworkInterface, bool> NetworkInterfaceFilter
    {
        get => _networkInterfaceFilter ?? (x => true);
        set => _networkInterfaceFilter = value;
    }

    public Func<Article, bool> ArticleFilter
    {
        get => _articleFilter ?? (x => true);
        set => _articleFilter = value;
    }


    /// <summary>
    /// The filters are read here and handed to the iterator, so later changes to these properties
    /// don't alter the filters it was given.
    /// </summary>
    public IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph,
        Article start)
    {
        return new NetworkIterator(this, solutionGraph, start, ArticleFilter, NetworkInterfaceFilter);
    }

    public IEnumerable<Article> AllSubsequentConnectedArticles(ISolutionGraph solutionGraph,
        Port startPort)
    {
        return new NetworkIterator(this, solutionGraph, startPort, ArticleFilter, NetworkInterfaceFilter);
    }

    /// <summary>
    /// Gathers every port that shares a transmission medium with sourcePort across its physical
    /// connections. It leaves out sourcePort itself and skips connections with no medium. Distinct
    /// keeps a port reached through two connections once.
    /// </summary>
    public IEnumerable<Port> ConnectedPorts(ISolutionGraph solutionGraph, Port sourcePort)
    {
        var physicalConnections = NetworkHelper.GetPhysicalConnections(solutionGraph, sourcePort);
        List<Port> ports = new();

        // With no connection data at all, the result is empty rather than an error.
        if (physicalConnections == null)
        {
            return Enumerable.Empty<Port>();
        }

        foreach (var physicalConnection in physicalConnections)
        {
            if (physicalConnection.TransmissionMedium != null)
            {
                ports.AddRange(NetworkHelper.GetPorts(solutionGraph, physicalConnection.TransmissionMedium)
                    .Where(port => port != sourcePort));
            }
        }

        return ports.Distinct();
    }

    /// <summary>
    /// When end is omitted it becomes start, so a single-argument call searches for rings that
    /// return to the start article.
    /// </summary>
    public IEnumerable<IList<Article>> AllWaysFromTo(ISolutionGraph solutionGraph,
        Article start, Article? end = null)
    {
        end ??= start;

        return new NetworkRingIterator(start, end, solutionGraph, this, ArticleFilter, NetworkInterfaceFilter);
    }

    public IEnumerable<IList<Article>> AllWaysFromTo(ISolutionGraph solutionGraph,
        Port start, Port? end = null)
    {

        // As in the article overload, end defaults to start, so the search looks for rings through
        // the start port.
        end ??= start;

        return new NetworkRingIterator(start, end, solutionGraph, this, ArticleFilter, NetworkInterfaceFilter);
    }

    /// <summary>
    /// Resolves the interface's owning article and its device, then applies ArticleFilter to
    /// OtherRelevantArticles.
    /// </summary>
    public IEnumerable<Article> RelevantArticlesOfNetworkInterface(ISolutionGraph solutionGraph,
        NetworkInterface ofNetworkInterface)
    {
        var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, ofNetworkInterface);
        var device = article.GetDevice(solutionGraph);
        return OtherRelevantArticles(solutionGraph, article, device).Where(ArticleFilter);
    }


    /// <summary>
    /// Yields in order: all of the device's articles if it is a Scalance type, then the direct
    /// article, then its parent and siblings unless the parent is a Rack or absent, then its
    /// children. Every step applies ArticleFilter. Nothing is deduplicated, so an article reached
    /// by two steps appears twice.
    /// </summary>
    public IEnumerable<Article> OtherRelevantArticles(ISolutionGraph solutionGraph,
        Article directArticle, Device? device)
    {
        if (IsScalance(device))
        {
            foreach (var s in AllArticlesOfScalance(solutionGraph, device)
                         .Where(ArticleFilter))
            {
                yield return s;
            }
        }

        if (ArticleFilter(directArticle))
        {
            yield return directArticle;
        }

        // A Rack parent is neither yielded nor used for siblings, so articles sharing only a rack
        // aren't treated as related.
        var parent = solutionGraph.GetParent<Article>(directArticle);
        if (parent is not Rack and not null)
        {
            if (ArticleFilter(parent))
            {
                yield return parent;
            }

            foreach (var article in parent.GetSubArticlesDirect<Article>(solutionGraph)
                         .Where(x => x != directArticle).Where(ArticleFilter))
            {
                yield return article;
            }
        }

        foreach (var article in directArticle.GetSubArticlesDirect<Article>(solutionGraph)
                     .Where(ArticleFilter))
        {
            yield return article;
        }
    }

    /// <summary>
    /// True only when a device exists and its type id equals one of the Scalance device types.
    /// </summary>
    private bool IsScalance(Device? device)
    {
        return device != null && DeviceTypes.IndustrialCommunication.GetAllScalance()
            .Any(x => x.Equals(device.DeviceTypeId));
    }

    private IEnumerable<Article> AllArticlesOfScalance(ISolutionGraph solutionGraph, Device? device)
    {
        return device.GetArticlesAll<Article>(solutionGraph);
    }


    /// <summary>
    /// Each ring becomes one line, with articles joined by " -&gt; ". An article shows its Mlfb
    /// where its Name is null or empty, e.g. "A -&gt; B -&gt; A".
    /// </summary>
    public string PrettyPrint(IEnumerable<IList<Article>> rings)
    {
        var stringBuilder = new StringBuilder("Found  rings:\r\n");

        foreach (var group in rings)
        {
            var x = group.Select(x => string.IsNullOrEmpty(x.Name) ? x.Mlfb : x.Name);
            var ringToAdd = string.Join(" -> ", x);
            stringBuilder.AppendLine(ringToAdd);
        }

        return stringBuilder.ToString();
    }
}
