/*
 * Walks a solution's network for derived classes. It holds a NetworkExplorer and the article and
 * network interface filters, and offers protected steps between articles, network interfaces and
 * ports. A walk goes from an article to its ports through PortsOfArticle, across physical links
 * through ConnectedPorts, and back to articles through ArticleOfPort or RelevantArticlesOfPort.
 * The link and related-article steps defer to the explorer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Business.SelectionTool.Specific.Network;

internal class BaseNetworkIterator
{
    private readonly NetworkExplorer _networkExplorer;

    protected Func<Article, bool> ArticleFilter { get; }
    protected Func<NetworkInterface, bool> NetworkInterfaceFilter { get; }


    protected BaseNetworkIterator(NetworkExplorer networkExplorer,
        Func<Article, bool> articleFilter, Func<NetworkInterface, bool> networkInterfaceFilter)
    {
        _networkExplorer = networkExplorer;
        ArticleFilter = articleFilter;
        NetworkInterfaceFilter = networkInterfaceFilter;
    }


    protected IEnumerable<Port> PortsOfArticle(Article article, ISolutionGraph solutionGraph)
    {
        // Only interfaces that pass NetworkInterfaceFilter add ports, and Distinct keeps each port
        // once even if several interfaces yield it.
        return article.GetNetworkInterfacesDirect(solutionGraph).Where(NetworkInterfaceFilter)
            .SelectMany(networkInterface => NetworkHelper.GetPorts(solutionGraph, networkInterface)).Distinct();
    }

    /// <summary>
    /// Returns the single article that owns the port's interface, unfiltered, unlike
    /// RelevantArticlesOfPort.
    /// </summary>
    protected Article ArticleOfPort(Port port, ISolutionGraph solutionGraph)
    {
        var ni = NetworkHelper.GetNetworkInterface(solutionGraph, port);
        return NetworkHelper.GetArticleForNetworkInterface(solutionGraph, ni);
    }

    /// <summary>
    /// Wider than ArticleOfPort: yields the explorer's related articles for the port's interface,
    /// filtered by the explorer's ArticleFilter.
    /// </summary>
    protected IEnumerable<Article> RelevantArticlesOfPort(Port port, ISolutionGraph solutionGraph)
    {
        var ni = NetworkHelper.GetNetworkInterface(solutionGraph, port);
        return RelevantArticlesOfNetworkInterface(solutionGraph, ni);
    }

    protected IEnumerable<Article> RelevantArticlesOfNetworkInterface(ISolutionGraph solutionGraph,
        NetworkInterface ofNetworkInterface)
    {
        return _networkExplorer.RelevantArticlesOfNetworkInterface(solutionGraph, ofNetworkInterface);
    }

    protected IEnumerable<Port> ConnectedPorts(ISolutionGraph solutionGraph, Port sourcePort)
    {
        return _networkExplorer.ConnectedPorts(solutionGraph, sourcePort);
    }
}
