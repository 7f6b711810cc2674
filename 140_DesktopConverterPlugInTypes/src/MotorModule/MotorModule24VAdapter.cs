/*
 * For chassis constructions, gives each primary-product article in the device's MotorModule
 * container a 24 V DC network interface if it does not already have one. The adapter only reads
 * the device it was built with, and all writes go through a writer taken per article from the
 * graph passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

internal sealed class MotorModule24VAdapter
{
    private readonly IReadOnlyDevice _device;

    public MotorModule24VAdapter(IReadOnlyDevice device)
    {
        _device = device;
    }

    public void Set24VPortsInTransaction(IGraph graph, TypeOfConstruction typeOfConstruction)
    {
        ArgumentNullException.ThrowIfNull(graph);

        if (!typeOfConstruction.IsChassis())
        {
            return;
        }

        // ToArray reads the full article list before any writer creates an interface, so the query
        // is not enumerated while the graph is being written.
        var articles = GetArticlesWith24VConsumption().ToArray();

        foreach (var article in articles)
        {
            if (article.Has24VNetworkInterface())
            {
                continue;
            }

            var writer = graph.GetWriter(article);
            writer.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
        }
    }

    private IEnumerable<IReadOnlyArticle> GetArticlesWith24VConsumption()
    {
        // Single throws if the device has no MotorModule container or has more than one. Only
        // PrimaryProduct articles pass the filter, so additional articles get no 24 V interface
        // here.
        return _device.GetContainers()
            .Single(x => x.ContainerType == "MotorModule")
            .GetArticles()
            .Where(x => x.GetArticleType() == ArticleType.PrimaryProduct);
    }
}
