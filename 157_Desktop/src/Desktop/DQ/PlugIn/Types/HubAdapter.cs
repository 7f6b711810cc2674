using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Article;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.DQ.DomainModel;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Desktop.DQ.PlugIn.Types.Article;
using HubType = Shared.Common.DomainModel.Commons.Enums.DriveCliqHubType;


namespace Desktop.DQ.PlugIn.Types;

/// <summary>
/// Adapter for accessing and manipulating Drive-CLiQ hub information.
/// </summary>
public sealed class HubAdapter : IHubAdapter
{
    private readonly IReadOnlyDevice _device;
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;

    /// <summary>
    /// Gets the unique identifier of the device.
    /// </summary>
    public string Id => _device.Id;

    /// <summary>
    /// Initializes a new instance of the <see cref="HubAdapter"/> class.
    /// </summary>
    /// <param name="device">The device to manage Drive-CLiQ hubs for.</param>
    /// <param name="graphChangeDispatcher">The dispatcher for graph change events.</param>
    public HubAdapter(IReadOnlyDevice device, IGraphChangeDispatcher graphChangeDispatcher)
    {
        _device = device;
        _graphChangeDispatcher = graphChangeDispatcher;
    }

    /// <summary>
    /// Retrieves all Drive-CLiQ hubs associated with the device.
    /// </summary>
    /// <returns>A list of Drive-CLiQ hubs.</returns>
    public IReadOnlyList<DriveCliqHub> GetHubs()
    {
        var config = new DriveCliqHubConfig();
        config.Restore(_device);
        // Stores whose properties are not hub properties come back as null and are filtered out by
        // OfType.
        return config.Config.Select(ConvertToHub).OfType<DriveCliqHub>().ToArray();
    }

    /// <summary>
    /// Saves the specified Drive-CLiQ hubs to the device.
    /// </summary>
    /// <param name="hubs">The Drive-CLiQ hubs to save.</param>
    public void SaveHubs(IReadOnlyList<DriveCliqHub> hubs)
    {
        var config = CreateHubConfig(hubs);
        if (config.HasChanges)
        {
            // Unlike the adapter's combined save, this path also dispatches a 24 V
            // consumer-created event for the stored hub devices. Hub changes saved through
            // DriveCliqAdapter raise no such event.
            new SizerCommand("ID_Command_SaveDriveCliqHub", graph =>
            {
                var device = graph.GetWriter(_device);
                if (device == null)
                {
                    return;
                }

                var devices = config.StoreChanges(device);
                _graphChangeDispatcher.Dispatch(new Ce24VConsumerCreated(graph, device, devices, ConsumerType.DriveCliqHub));
            }).Execute();
        }
    }

    /// <summary>
    /// Restores the current stored state first, so CreateChanges produces the difference against
    /// it. The caller must call StoreChanges inside a graph write command.
    /// </summary>
    internal DriveCliqHubConfig CreateHubConfig(IEnumerable<DriveCliqHub> hubs)
    {
        var config = new DriveCliqHubConfig();
        config.Restore(_device);
        var artStore = hubs.Select(ConvertToArticleStore).ToArray();
        config.CreateChanges(artStore);

        return config;
    }

    private static DriveCliqHub? ConvertToHub(ArticleStore articleStore)
    {
        if (articleStore.Properties is not DriveCliqHubProperties properties)
        {
            return null;
        }

        var orderNumber = articleStore.Articles
            .Select(x => x.OrderNumber)
            .FirstOrDefault();

        // The first article's order number is used, and it is null when the store has no articles.
        return new DriveCliqHub(articleStore.Id, properties.Name, orderNumber, properties.SubType.As<HubType>().Value, properties.Comment)
        {
            CreationTime = properties.CreationTime,
            TemporaryId = properties.TemporaryId
        };
    }

    private static ArticleStore ConvertToArticleStore(DriveCliqHub hub)
    {
        var articleStore = new ArticleStore("DriveCliqHub", hub.Id)
        {
            Properties = new DriveCliqHubProperties
            {
                SubType = new(hub.Type),
                CreationTime = hub.CreationTime,
                Comment = hub.Comment,
                Name = hub.Name,
                TemporaryId = hub.TemporaryId
            }
        };

        // An order number is stored only as a sticker article. An empty number leaves the store
        // without articles, and it reads back as a null order number.
        if (!string.IsNullOrEmpty(hub.OrderNumber))
        {
            var article = new ArticleWithProperties(hub.OrderNumber, ArticleType.AdditionalProduct);
            articleStore.Articles.Add(article);
        }

        return articleStore;
    }
}
