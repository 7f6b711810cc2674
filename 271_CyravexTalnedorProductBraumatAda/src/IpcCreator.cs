/*
 * Creates an IPC device in the target project from an article number. The device type comes from
 * the prefix lookup in IpcProduct, and that type's factory builds the device and adds the article
 * with its accessories. The returned device is re-read from the target group by Id.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class IpcCreator
{
    private readonly ICultureProvider _cultureProvider;
    private readonly IpcProduct _product;
    private readonly IResolver _resolver;

    public IpcCreator(IResolver resolver, ICultureProvider cultureProvider)
    {
        _resolver = resolver;
        _cultureProvider = cultureProvider;
        _product = new IpcProduct(resolver);
    }

    public IDevice Create(IGraph graph, IGroup target, string mlfb, IEnumerable<string> accessories,
        string ipcKindText)
    {
        var nativeGraph = ((IReadOnlyGraphImplementation)graph).Graph;
        var deviceFactoryService = _resolver.Resolve<IDeviceFactoryService>();
        var productService = _resolver.Resolve<IProductService>();
        var culture = _cultureProvider.GetCurrentCulture();

        var deviceTypeId = _product.GetDeviceType(mlfb);
        var productTypeName = productService.GetText(deviceTypeId, culture);
        // The kind text is put in front with a space, e.g. kind "Box" and type text "PC" give "Box
        // PC". An empty or null kind leaves the type text alone.
        var setTypeValue =
            string.IsNullOrEmpty(ipcKindText) ? productTypeName : ipcKindText + " " + productTypeName;
        var nativeTarget = nativeGraph.GetIdentifiable<Project>(target.Id);
        var factory = deviceFactoryService.GetFactory(deviceTypeId, nativeGraph);
        var device = factory.CreateDevice(nativeTarget, setTypeValue);
        var article = factory.AddArticle(mlfb);
        factory.AddAccessories(article, accessories);

        // First throws if the target group does not list the new device.
        return target.GetDevices().First(d => d.Id == device.Id);
    }
}
