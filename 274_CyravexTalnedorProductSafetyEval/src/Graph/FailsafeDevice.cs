/*
 * Wraps a read-only device and forwards every member to it unchanged except the two article
 * queries, which return only the articles the detector deems failsafe. Those queries look up the
 * model device by this device's id in the solution graph, list its articles there, filter them,
 * and map each remaining one back to the read-only graph by id. The device therefore shows just
 * its safety-relevant articles, while its name, properties, networks and containers stay those of
 * the wrapped device.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using DeviceType = Cyravex.Plugin.DeviceType;

internal sealed class FailsafeDevice : IReadOnlyDevice
{
    private readonly FailsafeDetector _detector;
    private readonly IReadOnlyDevice _device;
    private readonly IReadOnlyGraph _readOnlyGraph;
    private readonly ISolutionGraph _solutionGraph;

    public FailsafeDevice(IReadOnlyDevice device, ISolutionGraph solutionGraph, IReadOnlyGraph readOnlyGraph, FailsafeDetector detector)
    {
        _device = device;
        _solutionGraph = solutionGraph;
        _readOnlyGraph = readOnlyGraph;
        _detector = detector;
    }

    /// <summary>
    /// Forwards through GetName, so both members return the wrapped device's name.
    /// </summary>
    public string Name => GetName();

    public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
    {
        return _device.GetAllProperties();
    }

    public string? GetProperty(string key)
    {
        return _device.GetProperty(key);
    }

    public string GetName()
    {
        return _device.GetName();
    }

    public string Id => _device.Id;

    public IEnumerable<IReadOnlyNetwork> GetConnectedNetworks(bool directlyConnectedOnly = false)
    {
        return _device.GetConnectedNetworks(directlyConnectedOnly);
    }

    public bool IsOrderable => _device.IsOrderable;

    public IEnumerable<IReadOnlyArticle> GetArticles()
    {
        // The model device is fetched again on each call, so the result follows the solution
        // graph's current state rather than the wrapped device's article list.
        var device = _solutionGraph.GetIdentifiable<Device>(_device.Id);
        // The query is lazy: the detector and filter run again every time the result is
        // enumerated, and each article is mapped by id to whatever the read-only graph's
        // GetArticle returns for it.
        return device.GetArticlesUnplugged<Article>(_solutionGraph)
            .Where(_detector.IsFailsafeArticle)
            .Select(a => _readOnlyGraph.GetArticle(a.Id));
    }

    public IEnumerable<IReadOnlyArticle> GetAllArticles()
    {
        var device = _solutionGraph.GetIdentifiable<Device>(_device.Id);
        return device.GetArticlesAll<Article>(_solutionGraph).Where(_detector.IsFailsafeArticle).Select(a => _readOnlyGraph.GetArticle(a.Id));
    }

    public IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers()
    {
        return _device.GetConnectedArticleContainers();
    }

    public IEnumerable<IReadOnlyArticleContainer> GetContainers()
    {
        return _device.GetContainers();
    }

    public IReadOnlyGroup GetGroup()
    {
        return _device.GetGroup();
    }

    public IEnumerable<IReadOnlyNetworkInterface> GetNetworkInterfaces()
    {
        return _device.GetNetworkInterfaces();
    }

    public IEnumerable<IReadOnlyOrderDelta> GetOrderDeltas()
    {
        return _device.GetOrderDeltas();
    }

    public DateTime CreationTime => _device.CreationTime;

    public DeviceType DeviceType => _device.DeviceType;

    public string EditorName => _device.EditorName;

    public string? ItemNotes => _device.ItemNotes;

    public DateTime LastWriteTime => _device.LastWriteTime;

    public IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId)
    {
        return _device.GetLogicalConnections(connectionTypeId);
    }

    public IEnumerable<ILogicalConnection> GetLogicalConnections()
    {
        return _device.GetLogicalConnections();
    }

    public PropertyInfo? GetPropertyInfo(string propertyInfoId)
    {
        return _device.GetPropertyInfo(propertyInfoId);
    }
}
