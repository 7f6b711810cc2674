/*
 * Checks that CpdConnectionRefresher, after capturing the logical connections of a device's
 * articles, recreates each one. For every connection it asks the graph for a writer on the
 * connection's source and links that writer to the article. The graph fake records every
 * LogicalConnectTo call as a pair of source id and target id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

public class CpdConnectionRefresherTests
{
    [Fact]
    public void CpdConnectionRefresher_ReconnectsEachCable_ToThePrimaryArticleItCameFrom()
    {
        var connected = new List<(string Source, string Article)>();
        IReadOnlyDevice Source(string id) => Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? id : null);
        ILogicalConnection Connection(string sourceId) => Fake<ILogicalConnection>.Of((name, _) => name switch
        {
            "get_Source" => Source(sourceId),
            "GetAllProperties" => Array.Empty<KeyValuePair<string, string>>(),
            _ => null
        });
        IArticle Article(string id, params string[] sourceIds)
        {
            var connections = sourceIds.Select(Connection).ToArray();
            // GetProperty answers "true" for every key, so any property flag the refresher reads
            // on an article is set.
            return Fake<IArticle>.Of((name, _) => name switch
            {
                "get_Id" => id,
                "GetProperty" => "true",
                "GetLogicalConnections" => connections,
                _ => null
            });
        }
        var articles = new[] { Article("a", "s1", "s2"), Article("b", "s3") };
        var device = Fake<IDevice>.Of((name, _) => name == "GetAllArticles" ? articles : null);
        var graph = Fake<IGraph>.Of((name, args) => name == "GetWriter" && args[0] is IReadOnlyDevice source
            ? Fake<IDevice>.Of((n, a) =>
            {
                if (n == "LogicalConnectTo") connected.Add((source.Id, ((IReadOnlyAccessor)a[0]).Id));
                return n == "LogicalConnectTo" ? Fake<ILogicalConnection>.Of() : null;
            })
            : null);
        var refresher = new CpdConnectionRefresher(device);

        refresher.RefreshConnectionsData(graph, refresher.GetCpdConnectionsData());

        // The order follows the articles, then each article's connections: a's s1 and s2 first,
        // then b's s3.
        Assert.Equal(new[] { ("s1", "a"), ("s2", "a"), ("s3", "b") }, connected);
    }
}
