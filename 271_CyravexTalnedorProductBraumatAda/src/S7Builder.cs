/*
 * Builds an S7 device of a type the caller chooses and fills it with articles. CreateDevice must
 * run first: it creates the device under the target project, sets the Mlfb of the device's first
 * rack and keeps that type's factory, which every add method then uses. Articles can be added with
 * all their accessories at once, or one by one through the returned Article and AddAccessory.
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

public class S7Builder
{
    private readonly CultureInfo _culture;

    private readonly IDeviceFactoryService _factoryService;
    private readonly IProductService _productService;
    /// <summary>
    /// Set by CreateDevice and replaced on each call, so adds go to the latest device.
    /// </summary>
    private IDeviceFactory? _factory;

    public S7Builder(IResolver resolver, ICultureProvider cultureProvider)
    {
        _factoryService = resolver.Resolve<IDeviceFactoryService>();
        _productService = resolver.Resolve<IProductService>();
        _culture = cultureProvider.GetCurrentCulture();
    }

    public IDevice CreatedDevice { get; private set; } = null!;

    public void AddArticle(string mlfb, IEnumerable<string> accessories)
    {
        if (_factory is null) throw new InvalidOperationException("Create a device before adding articles.");
        var article = _factory.AddArticle(mlfb);
        _factory.AddAccessories(article, accessories);
    }

    public Article AddArticle(string mlfb)
    {
        if (_factory is null) throw new InvalidOperationException("Create a device before adding articles.");
        return _factory.AddArticle(mlfb);
    }

    public void AddAccessory(Article article, string mlfb)
    {
        if (_factory is null) throw new InvalidOperationException("Create a device before adding accessories.");
        // Yield turns the single number into a sequence for AddAccessories.
        _factory.AddAccessories(article, mlfb.Yield());
    }

    public void AddUnpluggedAccessory(string accessoryMlfb)
    {
        // Adds the accessory as an article of the device itself, not attached to any article.
        _factory!.AddArticle(accessoryMlfb);
    }

    public void CreateDevice(IGraph graph, IGroup target, string deviceTypeId, string rackMlfb)
    {
        var nativeGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        var setTypeValue = _productService.GetText(deviceTypeId, _culture);
        var nativeTarget = nativeGraph.GetIdentifiable<Project>(target.Id);
        _factory = _factoryService.GetFactory(deviceTypeId, nativeGraph);
        var device = _factory.CreateDevice(nativeTarget, setTypeValue);
        // Only the first rack returned for the new device gets the rack number. First throws if
        // the device has no rack.
        nativeGraph.GetRacks(device)
            .First()
            .Mlfb = rackMlfb;

        // The device is re-read through the target group by Id to obtain its plugin-facing
        // interface.
        CreatedDevice = target.GetDevices().First(d => d.Id == device.Id);
    }
}
