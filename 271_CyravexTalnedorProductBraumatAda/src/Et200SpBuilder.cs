/*
 * Builds an ET200_SP device in a solution graph and then adds articles with accessories to it.
 * CreateDevice gets a device factory for that type and creates the device under the target
 * project. The device's type text is looked up in the culture captured at construction. The
 * factory is kept so that later AddArticle calls go to that device.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Plugin;
// Cyravex.Plugin.SolutionGraph is spelled Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph (above); the factory is the business one.
using IDeviceFactory = Cyravex.Business.SelectionTool.Services.IDeviceFactory;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class Et200SpBuilder
{
    private readonly CultureInfo _culture;

    private readonly IDeviceFactoryService _factoryService;
    private readonly IProductService _productService;
    private readonly IResolver _resolver;
    /// <summary>
    /// Null until CreateDevice runs. Each CreateDevice call replaces it, so articles always go to
    /// the most recently created device.
    /// </summary>
    private IDeviceFactory? _factory;

    public Et200SpBuilder(IResolver resolver, ICultureProvider cultureProvider)
    {
        _resolver = resolver;
        _factoryService = resolver.Resolve<IDeviceFactoryService>();
        _productService = resolver.Resolve<IProductService>();
        _culture = cultureProvider.GetCurrentCulture();
    }

    /// <summary>
    /// Holds null until CreateDevice has run.
    /// </summary>
    public IDevice CreatedDevice { get; private set; } = null!;

    public void AddArticle(string mlfb, IEnumerable<string> accessories)
    {
        // Calling this before CreateDevice throws, because there is no factory to add to yet.
        if (_factory is null) throw new InvalidOperationException("Create a device before adding articles.");

        var article = _factory.AddArticle(mlfb);
        _factory.AddAccessories(article, accessories);
    }

    public void CreateDevice(IGraph graph, IGroup target)
    {
        var nativeGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        _factory = _resolver.Resolve<IDeviceFactoryService>().GetFactory("ET200_SP", nativeGraph);
        var setTypeValue = _productService.GetText("ET200_SP", _culture);
        var nativeTarget = nativeGraph.GetIdentifiable<Project>(target.Id);
        _factory = _factoryService.GetFactory("ET200_SP", nativeGraph);
        var device = _factory.CreateDevice(nativeTarget, setTypeValue);

        // Re-reads the new device through the target group by Id. First throws if the group does
        // not list it.
        CreatedDevice = target.GetDevices().First(d => d.Id == device.Id);
    }
}
