/*
 * Maps article numbers to IPC device types by their trunk number prefix. The constructor loads a
 * dictionary once, from each Ipc-family device type's TrunkMlfb property to that type's Id.
 * GetDeviceType then returns the type of the first entry whose key starts the given number, or an
 * empty string when none does.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class IpcProduct
{
    private Dictionary<string, string>? _trunkMlfbToDeviceTypeCache;

    public IpcProduct(IResolver resolver)
    {
        var productService = resolver.Resolve<IProductService>();
        LoadCache(productService);
    }

    public string GetDeviceType(string mlfb)
    {
        // FirstOrDefault yields a default pair with a null key when nothing matches, and the check
        // below turns that into an empty string. With overlapping prefixes, the first match in
        // dictionary enumeration order wins.
        var deviceTypeMapping = _trunkMlfbToDeviceTypeCache!
            .FirstOrDefault(k => mlfb.StartsWith(k.Key));

        return string.IsNullOrEmpty(deviceTypeMapping.Key) ? string.Empty : deviceTypeMapping.Value;
    }

    private void LoadCache(IProductService productService)
    {
        // The default editions filter of another version of the enum: the filtering member, Use.
        var deviceTypeIds = productService.GetDeviceTypeIds(new DeviceFamily("Ipc"), EditionsFilterMode.Use);
        var newCache = new Dictionary<string, string>();

        foreach (var deviceTypeId in deviceTypeIds)
        {
            var trunkMlfb = productService.GetPropertyValueById(deviceTypeId, "TrunkMlfb")
                .AsString(null);

            // A type without a trunk number reads as empty, a prefix of every article number.
            if (string.IsNullOrEmpty(trunkMlfb))
            {
                continue;
            }

            // TryAdd keeps the first device type seen for a trunk number and ignores later
            // duplicates.
            newCache.TryAdd(trunkMlfb, deviceTypeId);
        }

        _trunkMlfbToDeviceTypeCache = newCache;
    }
}
