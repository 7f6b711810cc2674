/*
 * Decides failsafe status bottom-up. An article qualifies when its safety property parses as true
 * or the filter accepts its Mlfb, a device when any of all its articles qualify, and a group when
 * any of its devices do. Read-only devices and groups are first looked up by id in the solution
 * graph, so the id must exist there.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

internal class FailsafeDetector
{
    private readonly Func<string, bool> _filter;
    private readonly IReadOnlyGraph _pluginGraph;
    private readonly ISolutionGraph _tstGraph;

    public FailsafeDetector(IReadOnlyGraph pluginGraph, ISolutionGraph tstGraph, Func<string, bool> filter)
    {
        _pluginGraph = pluginGraph;
        _tstGraph = tstGraph;
        _filter = filter;
    }

    public bool IsFailsafeArticle(Article article)
    {
        // For a model article, the safety property is read from the plugin graph's article with
        // the same id, while the filter still sees the model article's Mlfb.
        return OtherDeviceAdapter.IsSafetyArticle(_pluginGraph.GetArticle(article.Id)) || _filter.Invoke(article.Mlfb);
    }

    public bool IsFailsafeArticle(IReadOnlyArticle article)
    {
        return OtherDeviceAdapter.IsSafetyArticle(article) || _filter.Invoke(article.Mlfb);
    }

    public bool IsFailsafeDevice(IReadOnlyDevice readOnlyDevice)
    {
        var device = _tstGraph.GetIdentifiable<Device>(readOnlyDevice.Id);
        return IsFailsafeDevice(device);
    }

    public bool IsFailsafeDevice(Device device)
    {
        return device.GetArticlesAll<Article>(_tstGraph).Any(IsFailsafeArticle);
    }

    public bool IsFailsafeGroup(Project group)
    {
        return _tstGraph.GetDevices(group).Any(IsFailsafeDevice);
    }

    public bool IsFailsafeGroup(IReadOnlyGroup readOnlyGroup)
    {
        var group = _tstGraph.GetIdentifiable<Project>(readOnlyGroup.Id);
        return IsFailsafeGroup(group);
    }
}
