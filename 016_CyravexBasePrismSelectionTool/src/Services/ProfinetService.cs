/*
 * Decides whether a device, together with one of its network interfaces, may act as an IO device
 * or an IO controller. If the plugin repository holds a Profinet data provider for the device, the
 * decision is handed to that provider through read-only accessors made by the accessor factory.
 * Otherwise built-in rules apply, based on the device type id, device and interface properties,
 * and article groups looked up through the product service. For the controller check, the device's
 * ordered articles are tested one by one, and an article's device can also be found by walking
 * incoming edges in the graph.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using static Cyravex.ObjectExtension;
using Cyravex.Plugin;
using IProfinetService = Cyravex.Business.SelectionTool.Services.IProfinetService;
using IGraph = Cyravex.Graph.IGraph;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class ProfinetService : IProfinetService
{
    private readonly IProductService            _productService;
    private readonly IPluginRepository          _repository;
    private readonly IPluginGraphAccessorFactory _factory;

    public ProfinetService(IProductService productService, IPluginRepository repository, IPluginGraphAccessorFactory factory)
    {
        _productService = productService;
        _repository     = repository;
        _factory        = factory;
    }

    public bool CanBeIoDevice(Device device, NetworkInterface networkInterface)
    {
        // A plugin provider takes precedence: when one exists, its answer is returned and none of
        // the built-in rules below are applied.
        if (_repository.ProfinetDataProvider(device) is { } dataProvider)
        {
            // The casts assume the factory returns objects that implement these read-only
            // interfaces; any other type throws InvalidCastException here.
            var deviceAccessor           = (IReadOnlyDevice)_factory.CreateAccessor(device);
            var networkInterfaceAccessor = (IReadOnlyNetworkInterface)_factory.CreateAccessor(networkInterface);
            return dataProvider.CanBeIoDevice(deviceAccessor, networkInterfaceAccessor);
        }

        // Configurable IPC device types are always rejected on the built-in path.
        if (_productService.IsConfigurableIpcDeviceType(device.DeviceTypeId))
            return false;

        // An S7_1500 can be an IO device only while its HighAvailabilityAndRedundancy property is
        // not truthy; for example, a truthy value gives false.
        if (device.DeviceTypeId == "S7_1500")
            return !device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();

        // Every other device type without a provider is accepted by default.
        return true;
    }

    public bool CanBeIoController(ISolutionGraph graph, Device device, NetworkInterface networkInterface)
    {
        if (_repository.ProfinetDataProvider(device) is { } dataProvider)
        {
            var deviceAccessor           = (IReadOnlyDevice)_factory.CreateAccessor(device);
            var networkInterfaceAccessor = (IReadOnlyNetworkInterface)_factory.CreateAccessor(networkInterface);
            return dataProvider.CanBeIoController(deviceAccessor, networkInterfaceAccessor);
        }

        // For this type the answer comes from the network interface's CanBeMaster value, not from
        // the device's articles.
        if (device.DeviceTypeId == "OtherDevice")
            return networkInterface.GetKeyValueAsBool("CanBeMaster");

        // Returns true as soon as one ordered article qualifies; a device without such articles
        // gives false.
        return device.GetArticlesAllWithOrderOnly<Article>(graph).Any(article => CanBeIoController(graph, _productService, article, device));
    }

    /// <summary>
    /// The public overload passes its device directly, so the graph lookup through GetDevice runs
    /// only when no device is supplied.
    /// </summary>
    private static bool CanBeIoController(ISolutionGraph graph, IProductService productService, Article article, Device? device = null)
    {
        var currentDevice = device ?? GetDevice(graph, article);

        if (currentDevice is null)
            return false;

        var deviceTypeId = currentDevice.DeviceTypeId;

        var isAvailableInIoSystem         = DeviceTypes.IoSystems.All.Contains(deviceTypeId);
        var isController                  = DeviceTypes.Controller.All.Contains(deviceTypeId);
        var isMemberOfCpuArticleGroup     = productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
        var isMemberOfCpArticleGroup      = productService.IsMemberOfArticleGroup(article.Mlfb, "CommunicationProcessor");
        var isMemberOfMcuArticleGroup     = productService.IsMemberOfArticleGroup(article.Mlfb, "MachineControlUnit");

        // && binds tighter than ||. A type found only in IoSystems needs a Cpu article, so a
        // CommunicationProcessor article gives false. A Controller type passes with a Cpu,
        // CommunicationProcessor or MachineControlUnit article.
        return isAvailableInIoSystem && isMemberOfCpuArticleGroup
               || (isController && isMemberOfCpuArticleGroup)
               || (isController && isMemberOfCpArticleGroup)
               || (isController && isMemberOfMcuArticleGroup);
    }

    /// <summary>
    /// Searches depth-first through incoming edges, skipping the article itself and recursing
    /// through neighboring articles; returns the first device reached, or null when none is found.
    /// </summary>
    private static Device? GetDevice(IGraph graph, Article article)
    {
        foreach (var node in graph.GetNodesFromIncomingEdges(article))
        {
            if (node is Article nodeArticle && article == nodeArticle)
                continue;

            if (node is Device neighborDevice)
                return neighborDevice;

            if (node is Article neighborArticle)
            {
                var parentDevice = GetDevice(graph, neighborArticle);

                if (parentDevice is not null)
                    return parentDevice;
            }
        }

        return null;
    }
}
