/*
 * Creates a SitopSmart power supply device in the target project, adds its articles, and returns
 * the device as read through the target group by Id.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class PowerSupplyCreator
{
    private readonly ICultureProvider _cultureProvider;
    private readonly IResolver _resolver;

    public PowerSupplyCreator(IResolver resolver, ICultureProvider cultureProvider)
    {
        _resolver = resolver;
        _cultureProvider = cultureProvider;
    }

    public IDevice Create(IGraph graph, IGroup target, string mlfb, IEnumerable<string> accessories)
    {
        var nativeGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        var deviceFactoryService = _resolver.Resolve<IDeviceFactoryService>();
        var productService = _resolver.Resolve<IProductService>();
        var culture = _cultureProvider.GetCurrentCulture();
        var setTypeValue = productService.GetText("SitopSmart", culture);
        var nativeTarget = nativeGraph.GetIdentifiable<Project>(target.Id);
        var factory = deviceFactoryService.GetFactory("SitopSmart", nativeGraph);
        var device = factory.CreateDevice(nativeTarget, setTypeValue);
        // The main article and each accessory are added as separate articles of the device, not
        // attached to the main article through AddAccessories as IpcCreator and S7Builder do.
        factory.AddArticle(mlfb);
        foreach (var accessory in accessories) factory.AddArticle(accessory);

        return target.GetDevices().First(d => d.Id == device.Id);
    }
}
