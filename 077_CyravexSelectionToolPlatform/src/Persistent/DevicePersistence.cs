// Stores a configurator's selection as the device's articles in the solution graph (the Dalrilin configurators of 269 write through it), written from its callers.
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Persistent;

/// <summary>Articles are added and removed through the device's modifier, so the device type's own factory places them.</summary>
public class DevicePersistence : IDevicePersistence
{
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly Func<ISolutionGraph> _solutionGraph;

    public DevicePersistence(IDeviceFactoryService deviceFactoryService, Func<ISolutionGraph> solutionGraph)
    {
        _deviceFactoryService = deviceFactoryService;
        _solutionGraph = solutionGraph;
    }

    /// <summary>The properties are stored on the new article; an order number the device can't take adds nothing.</summary>
    public void Add(Device device, string mlfb, IReadOnlyDictionary<string, string> properties)
    {
        var article = Modifier(device).AddArticle(mlfb);
        if (article == null)
        {
            return;
        }

        foreach (var property in properties ?? new Dictionary<string, string>())
        {
            article.SetProperty(property.Key, property.Value);
        }
    }

    public void Remove(Device device, Article article) => Modifier(device).Remove(article);

    public void Remove(Device device, IEnumerable<Article> articles)
    {
        var modifier = Modifier(device);
        foreach (var article in articles.ToList())
        {
            modifier.Remove(article);
        }
    }

    public void Replace(Device device, IEnumerable<Article> toRemove, string mlfbToAdd, int count,
                        IReadOnlyDictionary<string, string> propertiesToAdd)
    {
        Remove(device, toRemove);
        for (var i = 0; i < count; i++)
        {
            Add(device, mlfbToAdd, propertiesToAdd);
        }
    }

    public IEnumerable<Article> GetAllArticles(Device device) => _solutionGraph().GetArticles(device);

    private IDeviceModifier Modifier(Device device) => _deviceFactoryService.GetDeviceModifier(_solutionGraph(), device);
}
