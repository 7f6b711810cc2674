using Desktop.Common.PlugIn.Types;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

using LineModuleType = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Desktop.Converter.PlugIn.Types.LineModule;

/// <summary>
/// Creates endpoints for line modules and its vsm.
/// </summary>
public sealed class LineModuleEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, ILineModuleEndpointAdapter
{
    #region Overrides

    /// <inheritdoc/>
    protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
    {
        // Materialized so the line module endpoints are created once.
        var lineModuleEndpoints = CreateLineModuleEndpoints(accessor).ToArray();
        foreach (var endpoint in lineModuleEndpoints)
        {
            yield return endpoint;
        }

        // VSM endpoints come after the line module endpoints; each one takes its group id from the
        // line module store at the same position.
        var vsmEndpoints = CreateVsmEndpoints(accessor).ToArray();
        foreach (var endpoint in vsmEndpoints)
        {
            yield return endpoint;
        }
    }

    #endregion Overrides

    #region Create

    private IEnumerable<DriveCliqEndpoint> CreateLineModuleEndpoints(IReadOnlyDevice lineModule)
    {
        // Article container of article store LineModule contains list of pairs: <LineModule, order number>.
        // We consider this pairs as a primary container.
        var config = new LineModuleConfig();
        config.Restore(lineModule);

        // The main primary container comes first in the array, so the endpoint order follows the
        // order of the line module series.
        var primaryStore = config.Config.FirstOrDefault(x => x.ContainerType == "LineModule");  // single container
        var additionalStores = config.Config.Where(x => x.ContainerType == "AdditionalPrimaryContainer");
        // If no main container exists, the array starts with null; the null-conditional below
        // skips that entry.
        ArticleStore[] allStores = [primaryStore, .. additionalStores];

        foreach (var store in allStores)
        {
            // A store without an article of type Article yields no endpoint, so the output can be
            // shorter than the list of stores.
            var article = store?.Articles.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct);
            if (article != null)
            {
                var projectPath = ProjectPathHelper.GetProjectPath(lineModule.GetGroup(), lineModule.GetName());
                // Assumes every primary store carries a line module subtype; Value on an empty
                // result fails here.
                var lineModuleType = store.Properties.SubType.As<LineModuleType>().Value;
                // Each line module endpoint groups under its own container id, so its VSM can join
                // the same group.
                var containerIdOfLmSeries = store.Id;

                yield return new DriveCliqEndpoint
                {
                    Id = store.Id,
                    EndpointName = projectPath[^1],
                    ParentName = projectPath[^2],
                    FullName = string.Join(" > ", projectPath),
                    EndpointDevice = lineModuleType.ToEndpointDevice(),
                    OrderNumber = article.OrderNumber,
                    GroupingInfo = new()
                    {
                        GroupId = containerIdOfLmSeries,
                        GroupType = EndpointGroupType.LineModule
                    },
                    State = EndpointState.Partial
                };
            }
        }
    }

    private IEnumerable<DriveCliqEndpoint> CreateVsmEndpoints(IReadOnlyDevice lineModule)
    {
        var config = new LineModuleConfig();
        config.Restore(lineModule);
        // Only stores whose subtype parses as a VSM10 config item type count; the others are left
        // out.
        var vsmStores = config.Config.Where(x => x.Properties.SubType.As<ConfigItemType>() is { } type && type.IsVSM10()).ToArray();
        // Line module stores in series order, including those without an article.
        var lineModuleStores = config.Config.Where(x => x.ContainerType == "LineModule").Take(1)
            .Concat(config.Config.Where(x => x.ContainerType == "AdditionalPrimaryContainer")).ToArray();

        // The i-th VSM store is paired with the i-th line module store, both in the same series
        // order; VSM stores without a matching line module store are left out.
        for (var i = 0; i < vsmStores.Length && i < lineModuleStores.Length; i++)
        {
            var store = vsmStores[i];
            var orderNumber = GetVsmOrderNumber(store);

            if (!string.IsNullOrEmpty(orderNumber))
            {
                var projectPath = ProjectPathHelper.GetProjectPath(lineModule.GetGroup(), lineModule.GetName(), EndpointDevice.VSM10.ToString());
                // Index pairing with the line module store at the same position.
                var lmId = lineModuleStores[i].Id;

                yield return new DriveCliqEndpoint
                {
                    Id = store.Id,
                    EndpointName = projectPath[^1],
                    ParentName = projectPath[^2],
                    FullName = string.Join(" > ", projectPath),
                    EndpointDevice = EndpointDevice.VSM10,
                    OrderNumber = orderNumber,
                    GroupingInfo = new()
                    {
                        GroupId = lmId,
                        GroupType = EndpointGroupType.LineModule
                    },
                    State = EndpointState.Partial
                };
            }
        }
    }

    private static string GetVsmOrderNumber(ArticleStore store)
    {
        // Integrated stores keep the order number in their properties, not as an article.
        if (store.Properties is IntegratedStoreProperties props)
        {
            return props.OrderNumber;
        }

        // Returns null when the store has no articles, and the caller then skips this VSM.
        return store.Articles.FirstOrDefault()?.OrderNumber;
    }

    #endregion Create
}
